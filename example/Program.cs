// The host's part, played here in place of the Unity editor: it builds one battle scene as the scene
// file would hold it, runs frames on the stand-in engine, starts the army's turn (WizardArmy.Iterate)
// as a coroutine each turn, and once picks a loot card as a click on a LootChoice would.
using System;
using System.Linq;
using Audio;
using Controllers.Manual;
using Objects;
using Objects.Cards;
using Objects.Cards.Piles;
using Objects.Combatants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The seed fixes the random sequence, so the deck's draws and every randomizer's clip pick repeat
// identically on each run.
UnityEngine.Random.InitState(7);

// Objects are built inactive and woken once their fields are set, as a loaded scene would be.
GameObject Inactive(string name, Transform parent = null) {
    var gameObject = new GameObject(name);
    // Switched off before any component is added, because Engine.Awake skips objects inactive in
    // their hierarchy; callers set fields, then call SetActive(true).
    gameObject.SetActive(false);
    gameObject.transform.parent = parent;
    return gameObject;
}

AudioRandomizer Sound(GameObject gameObject) {
    var sound = gameObject.AddComponent<AudioRandomizer>();
    sound.source = gameObject.AddComponent<AudioSource>();
    // One clip only, named after the object, so Play's Random.Range(0, 1) always picks index 0.
    sound.clips = new[] {new AudioClip {name = gameObject.name}};
    return sound;
}

Card CardPrefab(string name) {
    // Kept as a prefab: Deck.Draw makes live copies, whose animator field points at the copy's own
    // Animator since Engine.Copy remaps references within the hierarchy.
    var card = Engine.Prefab(name).AddComponent<Card>();
    card.animator = card.gameObject.AddComponent<Animator>();
    return card;
}

string Names(System.Collections.Generic.IEnumerable<Card> cards) => string.Join(", ", cards.Select(card => card.name));

var witchObject = Inactive("Witch");
var styling = witchObject.AddComponent<BadgeStyling>();
styling.heart = Engine.Prefab("Heart");
var badges = witchObject.AddComponent<BadgeIndicator>();
badges.styling = styling;
badges.container = new GameObject("Hearts").transform;
badges.container.parent = witchObject.transform;
badges.spacing = new Vector2(0.5f, 0f);
var witch = witchObject.AddComponent<Witch>();
witch.animator = witchObject.AddComponent<Animator>();
witch.badges = badges;
witch.sound = Sound(witchObject);
witch.health = 5;
witchObject.SetActive(true);

var battlefieldObject = Inactive("Battlefield");
var battlefield = battlefieldObject.AddComponent<Battlefield>();
battlefield.front = new GameObject("Front").transform;
battlefield.back = new GameObject("Back").transform;
battlefield.back.position = new Vector3(3f, 0f, 0f);
battlefieldObject.SetActive(true);

// Prefabs are neither updated nor found, so the turn report lists only combatants copied from this
// one.
var wizard = Engine.Prefab("Wizard").AddComponent<Combatant>();
var armyObject = Inactive("WizardArmy");
var army = armyObject.AddComponent<WizardArmy>();
army.amount = 3;
army.ambiance = Sound(armyObject);
army.battlefield = battlefield;
// On this curve, time 0.5 gives 1 + (0.5 - 1) * 0.5 = 0.75, and any time past 1 stays at 0.5.
army.summons = new[] {
    new WizardArmy.SummonProbability {combatant = wizard, probability = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.5f))}
};
armyObject.SetActive(true);

var deckObject = Inactive("Deck");
var deck = deckObject.AddComponent<Deck>();
deck.cards.AddRange(new[] {"Fireball", "Frost", "Hex", "Broom", "Cauldron"}.Select(CardPrefab));
deckObject.SetActive(true);

var handObject = Inactive("Hand");
var hand = handObject.AddComponent<Collection>();
var firstTurn = handObject.AddComponent<FirstTurn>();
firstTurn.hand = hand;
firstTurn.deck = deck;
handObject.SetActive(true);

var controller = new GameObject("CardController").AddComponent<CardController>();

var lootPrefab = Engine.Prefab("Loot");
var loot = lootPrefab.AddComponent<Loot>();
loot.background = lootPrefab.AddComponent<Animator>();
LootChoice Choice(string name) {
    var choiceObject = new GameObject(name);
    choiceObject.transform.parent = lootPrefab.transform;
    var choice = choiceObject.AddComponent<LootChoice>();
    choice.animator = choiceObject.AddComponent<Animator>();
    return choice;
}
// The choices sit under the loot prefab, so in a copy of it these fields point at the copy's own
// choices.
loot.left = Choice("Left");
loot.center = Choice("Center");
loot.right = Choice("Right");
var generator = new GameObject("LootGenerator").AddComponent<LootGenerator>();
generator.controller = controller;
generator.deck = deck;
generator.loot = loot;
var table = new[] {
    new LootWeight {card = CardPrefab("Moonstone"), weight = 2},
    new LootWeight {card = CardPrefab("Toad"), weight = 1},
    new LootWeight {card = CardPrefab("Candle"), weight = 1}
};

// The first frame sends Start, then Update, to every running behaviour; the two lines after show
// hand and deck as these left them.
Engine.Frame(0.02f);
Console.WriteLine($"Hand: {Names(hand.Cards())}");
Console.WriteLine($"Deck: {Names(deck.cards)}");

int Hearts() => badges.container.Cast<Transform>().Count();

// The scene name stays null until SceneManager.LoadScene is called with a name, for example
// through Scenes.OpenScene, so the loop stops after that turn or after turn 50; loading by build
// index leaves the name null.
for (var turn = 1; SceneManager.GetActiveScene().name == null && turn <= 50; turn++) {
    // Engine.Start runs Iterate at once up to its first yield; AudioSource here stays playing
    // until Stop, so the frames below last until something calls Stop on the ambiance source.
    army.StartCoroutine(army.Iterate());
    while (army.ambiance.source.isPlaying) Engine.Frame(0.02f);
    var wizards = Object.FindObjectsByType<Combatant>(FindObjectsSortMode.None);
    Console.WriteLine($"Turn {turn}: hearts {Hearts()}, army at [{string.Join(", ", wizards.Select(w => w.transform.position.x))}]");

    if (turn == 1) {
        var looted = false;
        // Whether Generate yields an IEnumerator or a started Coroutine, Looting resumes only once
        // that routine finishes, so looted marks the end of generation.
        System.Collections.IEnumerator Looting() {
            yield return generator.Generate(table);
            looted = true;
        }
        generator.StartCoroutine(Looting());
        Engine.Frame(0.02f);
        var choices = Object.FindObjectsByType<LootChoice>(FindObjectsSortMode.None);
        // Single throws unless each choice holds exactly one Card among its children.
        Console.WriteLine($"Loot offered: {Names(choices.Select(choice => choice.GetComponentsInChildren<Card>().Single()))}");
        var picked = choices[0];
        Console.WriteLine($"Picked: {picked.GetComponentsInChildren<Card>().Single().name}");
        picked.Chosen();
        // One more frame lets coroutines waiting on the pick resume before looted and the deck are
        // printed.
        Engine.Frame(0.02f);
        Console.WriteLine($"Loot done: {looted}; deck: {Names(deck.cards)}");
    }
}

// An unloaded scene has a null name, which prints as empty text.
Console.WriteLine($"Scene opened: {SceneManager.GetActiveScene().name}");
