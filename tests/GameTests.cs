/*
 * Tests of the game's components, driven frame by frame. Each fact wires objects by hand, advances
 * time with Frames and checks hearts, health, positions, animator triggers, sounds, layers and
 * scene changes. The Witch and Army helpers fill in every field before SetActive(true), so the
 * references are in place when activation runs Engine.Awake. The battle tests pair a witch with an
 * army whose combatants lower her health.
 */
using System;
using System.Collections;
using System.Linq;
using Controllers.Manual;
using Data;
using Objects;
using Objects.Cards;
using Objects.Cards.Piles;
using Objects.Combatants;
using Objects.Locomotors;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Scene
{
    private static Witch Witch(int health)
    {
        var gameObject = Inactive("Witch");
        var styling = gameObject.AddComponent<BadgeStyling>();
        styling.heart = Engine.Prefab("Heart");
        var badges = gameObject.AddComponent<BadgeIndicator>();
        badges.styling = styling;
        badges.container = new GameObject("Hearts").transform;
        badges.spacing = new Vector2(1, 0);
        badges.stacking = new Vector2(0, 1);
        var witch = gameObject.AddComponent<Witch>();
        witch.animator = gameObject.AddComponent<Animator>();
        witch.badges = badges;
        witch.sound = Sound(gameObject);
        witch.health = health;
        gameObject.SetActive(true);
        return witch;
    }

    /// <summary>
    /// Transform enumerates a copy of its children, so the hearts come back in child order, one for
    /// each point of health left in the tests below.
    /// </summary>
    private static Transform[] Hearts(Witch witch) => witch.badges.container.Cast<Transform>().ToArray();

    /// <summary>
    /// Health 3 shows three hearts. Damage(1) leaves two, and no scene is loaded yet, so the name
    /// is null. Damage(2) empties the hearts and loads "Overrun".
    /// </summary>
    [Fact]
    public void WitchShowsHeartsAndIsOverrunWhenTheyRunOut()
    {
        var witch = Witch(3);
        Frames(1);
        Assert.Equal(3, Hearts(witch).Length);
        witch.StartCoroutine(witch.Damage(1));
        Frames(1);
        Assert.Equal(2, Hearts(witch).Length);
        Assert.Null(SceneManager.GetActiveScene().name);
        witch.StartCoroutine(witch.Damage(2));
        Frames(1);
        Assert.Empty(Hearts(witch));
        Assert.Equal("Overrun", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// No frames run here: the trigger and the sound are expected straight from AnimateSummon.
    /// </summary>
    [Fact]
    public void WitchAnimatesASummonWithSound()
    {
        var witch = Witch(1);
        witch.AnimateSummon();
        Assert.Equal(new[] {"Summon"}, witch.animator.triggers);
        Assert.True(witch.sound.source.isPlaying);
    }

    /// <summary>
    /// With spacing (1, 0) and stacking (0, 1), seven hearts put heart 4 at (4, 1) and heart 6 at
    /// (1, 0). The container sits at −2, half the x span up to 4, which centres the row. After
    /// Damage(4), three hearts span x 0 to 2 and the container moves to −1.
    /// </summary>
    [Fact]
    public void BadgesAreLaidOutInCentredRows()
    {
        var witch = Witch(7);
        Frames(1);
        var positions = Hearts(witch).Select(heart => heart.localPosition).ToArray();
        Near(new Vector3(4, 1, 0), positions[4]);
        Near(new Vector3(1, 0, 0), positions[6]);
        Near(new Vector3(-2, 0, 0), witch.badges.container.localPosition);
        witch.StartCoroutine(witch.Damage(4));
        Frames(1);
        Near(new Vector3(-1, 0, 0), witch.badges.container.localPosition);
        Near(new Vector3(2, 0, 0), Hearts(witch)[2].localPosition);
        Assert.Throws<NotImplementedException>(() => witch.badges.styling.Style(Badge.Stuck));
    }

    /// <summary>
    /// The battlefield runs from Front at the origin to Back at x = back, so Army(2, 1) spans 0 to
    /// 1. The wizard template's summon curve has a single key at (0, 0).
    /// </summary>
    private static WizardArmy Army(int amount, float back)
    {
        var field = Inactive("Battlefield").AddComponent<Battlefield>();
        field.front = new GameObject("Front").transform;
        field.back = new GameObject("Back").transform;
        field.back.position = new Vector3(back, 0, 0);
        field.gameObject.SetActive(true);
        var gameObject = Inactive("Army");
        var army = gameObject.AddComponent<WizardArmy>();
        army.amount = amount;
        army.ambiance = Sound(gameObject);
        army.battlefield = field;
        var wizard = Engine.Prefab("Wizard").AddComponent<Combatant>();
        army.summons = new[] {new WizardArmy.SummonProbability {combatant = wizard, probability = new AnimationCurve(new Keyframe(0, 0))}};
        gameObject.SetActive(true);
        return army;
    }

    /// <summary>
    /// A turn ends when the ambiance stops. Up to ten frames are allowed for that, and the test
    /// fails if the ambiance is still playing after them.
    /// </summary>
    private static void Turn(WizardArmy army)
    {
        army.StartCoroutine(army.Iterate());
        for (var i = 0; i < 10 && army.ambiance.source.isPlaying; i++) Frames(1);
        Assert.False(army.ambiance.source.isPlaying);
    }

    /// <summary>
    /// Returns the world x of each live, active Combatant, because FindObjectsByType filters on
    /// both.
    /// </summary>
    private static float[] Wizards() => Object.FindObjectsByType<Combatant>(FindObjectsSortMode.None).Select(c => c.transform.position.x).ToArray();

    /// <summary>
    /// Trace over three turns: the first summons one wizard at x = 1, the battlefield's back. The
    /// second takes the witch from 5 to 4 while a wizard still stands at 1. The third takes her to
    /// 3, leaves no wizards and loads "Survived".
    /// </summary>
    [Fact]
    public void WizardArmySummonsMarchesAndIsSurvived()
    {
        var witch = Witch(5);
        var army = Army(2, 1);
        Assert.Equal(new Span(0, 1), army.battlefield.Span);
        Turn(army);
        Assert.Equal(new[] {1f}, Wizards());
        Assert.Equal("Wizard", Object.FindObjectsByType<Combatant>(FindObjectsSortMode.None).Single().Faction);
        Turn(army);
        Assert.Equal(4, witch.health);
        Assert.Equal(new[] {1f}, Wizards());
        Assert.Null(SceneManager.GetActiveScene().name);
        Turn(army);
        Assert.Equal(3, witch.health);
        Assert.Empty(Wizards());
        Assert.Equal("Survived", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Two Iterate coroutines started in the same frame each step 0.75, giving x = 1.5. A third is
    /// started with Back at x = 2, and two frames later the combatant is destroyed and the witch
    /// has lost one health. == null holds because Object's == treats destroyed objects as null.
    /// </summary>
    [Fact]
    public void CombatantStepsForwardsUntilItReachesItsEnd()
    {
        var witch = Witch(5);
        Army(1, 2);
        var combatant = Object.Instantiate(Engine.Prefab("Knight").AddComponent<Combatant>());
        combatant.step = 0.75f;
        combatant.StartCoroutine(combatant.Iterate());
        combatant.StartCoroutine(combatant.Iterate());
        Frames(1);
        Assert.Equal(1.5f, combatant.transform.position.x);
        combatant.StartCoroutine(combatant.Iterate());
        Frames(2);
        Assert.True(combatant == null);
        Assert.Equal(4, witch.health);
    }

    /// <summary>
    /// From four cards, the first frame draws three: the hand holds three, the deck one, all four
    /// names are still present, and each drawn card got one Draw trigger. Two more draws are
    /// expected to add only the last deck card, so the hand ends at four.
    /// </summary>
    [Fact]
    public void FirstTurnDrawsThreeCardsIntoTheHand()
    {
        var deck = new GameObject("Deck").AddComponent<Deck>();
        deck.cards.AddRange(new[] {"A", "B", "C", "D"}.Select(CardPrefab));
        var hand = Inactive("Hand").AddComponent<Collection>();
        var first = hand.gameObject.AddComponent<FirstTurn>();
        first.hand = hand;
        first.deck = deck;
        hand.gameObject.SetActive(true);
        Frames(1);
        var drawn = hand.Cards().ToArray();
        Assert.Equal(3, drawn.Length);
        Assert.Single(deck.cards);
        Assert.Equal(new[] {"A", "B", "C", "D"}, Names(drawn).Concat(Names(deck.cards)).OrderBy(n => n));
        Assert.All(drawn, card => Assert.Equal(new[] {"Draw"}, card.animator.triggers));
        deck.Draw(hand);
        deck.Draw(hand);
        Assert.Equal(4, hand.Cards().Count());
    }

    [Fact]
    public void CreditsPlayTheirCardsDrawAnimation()
    {
        var credits = Inactive("Credits").AddComponent<Credits>();
        credits.card = credits.gameObject.AddComponent<Card>();
        credits.card.animator = credits.gameObject.AddComponent<Animator>();
        credits.gameObject.SetActive(true);
        Frames(2);
        Assert.Equal(new[] {"Draw"}, credits.card.animator.triggers);
    }

    /// <summary>
    /// The loot table weights Toad 2 to 1 against Moon. After three frames, Generate is still
    /// waiting for a pick. Choosing the centre adds that card's table prefab to the deck, moves the
    /// loot to the Garbage layer, fades the background and marks the centre Select and the sides
    /// Reject. The next frame lets Generate finish.
    /// </summary>
    [Fact]
    public void LootPickGoesToTheDeckAndEndsTheLooting()
    {
        var deck = new GameObject("Deck").AddComponent<Deck>();
        var generator = new GameObject("Generator").AddComponent<LootGenerator>();
        generator.deck = deck;
        generator.controller = new GameObject("Controller").AddComponent<CardController>();
        var prefab = Engine.Prefab("Loot");
        generator.loot = prefab.AddComponent<Loot>();
        generator.loot.background = prefab.AddComponent<Animator>();
        LootChoice Choice()
        {
            var choice = new GameObject("Choice");
            choice.transform.parent = prefab.transform;
            choice.AddComponent<LootChoice>().animator = choice.AddComponent<Animator>();
            return choice.GetComponent<LootChoice>();
        }
        (generator.loot.left, generator.loot.center, generator.loot.right) = (Choice(), Choice(), Choice());
        var table = new[] {new LootWeight {card = CardPrefab("Toad"), weight = 2}, new LootWeight {card = CardPrefab("Moon"), weight = 1}};
        var done = false;
        IEnumerator Looting()
        {
            yield return generator.Generate(table);
            done = true;
        }
        generator.StartCoroutine(Looting());
        Frames(3);
        Assert.False(done);
        // The template is not live, so FindObjectsByType skips it, and the single Loot found is
        // its copy.
        var loot = Object.FindObjectsByType<Loot>(FindObjectsSortMode.None).Single();
        Assert.NotSame(generator.loot, loot);
        var choices = Object.FindObjectsByType<LootChoice>(FindObjectsSortMode.None);
        var shown = choices.Select(c => c.GetComponentsInChildren<Card>().Single()).ToArray();
        Assert.Equal(new[] {"Moon", "Toad", "Toad"}, Names(shown).OrderBy(n => n));
        Assert.All(shown, card => Assert.Equal(LayerMask.NameToLayer("Loot"), card.gameObject.layer));
        Assert.All(shown, card => Assert.Equal(new[] {"Draw"}, card.animator.triggers));
        loot.center.Chosen();
        Assert.Same(table.Single(entry => entry.card.name == shown[1].name).card, deck.cards.Single());
        Assert.Equal(LayerMask.NameToLayer("Garbage"), loot.gameObject.layer);
        Assert.Equal(new[] {"Fade"}, loot.background.triggers);
        Assert.Equal(new[] {"Reject", "Select", "Reject"}, choices.Select(c => c.animator.triggers.Single()));
        Frames(1);
        Assert.True(done);
    }

    /// <summary>
    /// The count text is set even while the message is hidden, and visibility is the object's own
    /// active flag.
    /// </summary>
    [Fact]
    public void DiscardMessageCountsAndHides()
    {
        var message = new GameObject("Discard").AddComponent<DiscardMessage>();
        message.text = message.gameObject.AddComponent<TextMeshPro>();
        message.UpdateVisible(false);
        message.UpdateCount(3);
        Assert.Equal("Discard 3", message.text.text);
        Assert.False(message.gameObject.activeSelf);
        message.UpdateVisible(true);
        Assert.True(message.gameObject.activeSelf);
    }

    /// <summary>
    /// Each 0.25 s frame types one step of "ab\nc": first "a", then "b" with the line break, then
    /// "c" with a closing line break. After that the text stops changing, both sounds have played
    /// and the completion object is active.
    /// </summary>
    [Fact]
    public void TypewriterTypesOneStepPerIntervalThenCompletes()
    {
        var typewriter = Inactive("Typewriter").AddComponent<Typewriter>();
        typewriter.text = typewriter.gameObject.AddComponent<TextMeshProUGUI>();
        typewriter.text.text = "ab\nc";
        typewriter.interval = 0.25f;
        typewriter.soundInterval = 2;
        typewriter.keySound = Sound(new GameObject("Key"));
        typewriter.returnSound = Sound(new GameObject("Return"));
        typewriter.onCompletion = Inactive("Next");
        typewriter.gameObject.SetActive(true);
        var typed = Enumerable.Range(0, 4).Select(_ => {
            Frames(1, 0.25f);
            return typewriter.text.text;
        }).ToArray();
        Assert.Equal(new[] {"a", "ab\n", "ab\nc\n", "ab\nc\n"}, typed);
        Assert.True(typewriter.keySound.source.isPlaying);
        Assert.True(typewriter.returnSound.source.isPlaying);
        Assert.True(typewriter.onCompletion.activeSelf);
    }

    /// <summary>
    /// Build index −1 means no scene has been loaded yet. Holding Space is enough for the next
    /// frame to load scene 2.
    /// </summary>
    [Fact]
    public void NextSceneOpensOnAnyKey()
    {
        new GameObject("Next").AddComponent<NextScene>().scene = 2;
        Frames(1);
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Engine.Hold(KeyCode.Space);
        Frames(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Escape quits without loading a scene. Once Escape is released, Return loads scene 3 instead.
    /// </summary>
    [Fact]
    public void NextSceneOrExitQuitsOnEscape()
    {
        var next = new GameObject("Next").AddComponent<NextSceneOrExit>();
        next.scene = 3;
        Engine.Hold(KeyCode.Escape);
        Frames(1);
        Assert.True(Engine.HasQuit);
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Engine.Release(KeyCode.Escape);
        Engine.Hold(KeyCode.Return);
        Frames(1);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// The camera looks along −x. After one frame, the billboard's forwards axis, +z here, points
    /// along −x too, and its up stays world up.
    /// </summary>
    [Fact]
    public void BillboardFacesAlongTheCamera()
    {
        var camera = new GameObject("Camera") {tag = "MainCamera"}.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.LookRotation(Vector3.left);
        var billboard = new GameObject("Billboard").AddComponent<Billboard>();
        billboard.forwards = Vector3.forward;
        Frames(1);
        Near(Vector3.left, billboard.transform.rotation * Vector3.forward);
        Near(Vector3.up, billboard.transform.up);
    }

    /// <summary>
    /// A 3D contact at speed 1 leaves the vase whole. Two 2D contacts at speed 5, the length of (3,
    /// 4), against integrity 5 break it. The only Tracker then comes from the remains and sits at
    /// the vase's position, (1, 2, 0).
    /// </summary>
    [Fact]
    public void FragileBreaksIntoItsRemainsOnceWornDown()
    {
        var fragile = new GameObject("Vase").AddComponent<Fragile>();
        fragile.integrity = 5;
        fragile.remains = Engine.Prefab("Shards");
        fragile.remains.AddComponent<Tracker>();
        fragile.transform.position = new Vector3(1, 2, 0);
        fragile.gameObject.SendMessage("OnCollisionStay", new Collision {relativeVelocity = new Vector3(0, 0, 1)});
        Frames(1);
        Assert.Equal(0, Count<Tracker>());
        fragile.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D {relativeVelocity = new Vector2(3, 4)});
        fragile.gameObject.SendMessage("OnCollisionStay2D", new Collision2D {relativeVelocity = new Vector2(3, 4)});
        Frames(1);
        Assert.True(fragile == null);
        Near(new Vector3(1, 2, 0), Object.FindObjectsByType<Tracker>(FindObjectsSortMode.None).Single().transform.position);
    }

    /// <summary>
    /// The tagged limb entering the trigger zeroes every body's velocity at once. One frame later
    /// the character is still at (3, −4), and the next frame puts it at the spawn (0, 5, 0) in the
    /// Climb state. An untagged rock is destroyed instead.
    /// </summary>
    [Fact]
    public void RespawnFreezesACharacterAndPutsItBack()
    {
        var respawn = new GameObject("Respawn").AddComponent<Respawn>();
        respawn.spawn = new GameObject("Spawn").transform;
        respawn.spawn.position = new Vector3(0, 5, 0);
        respawn.delay = 0.25f;
        respawn.animator = respawn.gameObject.AddComponent<Animator>();
        var character = new GameObject("Character") {tag = "Character"};
        character.AddComponent<Freeze>();
        character.AddComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
        var limb = new GameObject("Limb") {tag = "BodyPart"};
        limb.transform.parent = character.transform;
        limb.AddComponent<Rigidbody2D>().velocity = new Vector2(2, 0);
        character.transform.position = new Vector3(3, -4, 0);
        respawn.gameObject.SendMessage("OnTriggerEnter2D", limb.AddComponent<Collider2D>());
        Assert.All(character.GetComponentsInChildren<Rigidbody2D>(), body => Assert.Equal(Vector2.zero, body.velocity));
        Frames(1);
        Near(new Vector3(3, -4, 0), character.transform.position);
        Frames(1);
        Near(new Vector3(0, 5, 0), character.transform.position);
        Assert.Equal("Climb", respawn.animator.state);
        var rock = new GameObject("Rock");
        respawn.gameObject.SendMessage("OnTriggerEnter2D", rock.AddComponent<Collider2D>());
        Frames(1);
        Assert.True(rock == null);
    }

    /// <summary>
    /// The expected values match 0.5 + 0.5·sin(2π·t): 0.5 at t = 0, 1 at t = 0.25 and 1 again at t
    /// = 1.25, one full period later.
    /// </summary>
    [Fact]
    public void WaveLocomotorFollowsASine()
    {
        var wave = new GameObject("Wave").AddComponent<WaveLocomotor>();
        Assert.Equal(0.5f, wave.Progress(), 4);
        Frames(1, 0.25f);
        Assert.Equal(1f, wave.Progress(), 4);
        Frames(1, 1f);
        Assert.Equal(1f, wave.Progress(), 4);
    }

    /// <summary>
    /// Activation registers the canvas, so its 800 by 600 rect can be read through the statics.
    /// After Destroy and a frame, the registration is gone. The cast to object makes Assert.Null
    /// test the reference itself, not Object's ==, which would also call a destroyed canvas null.
    /// </summary>
    [Fact]
    public void MainCanvasRegistersUntilDestroyed()
    {
        var gameObject = Inactive("Canvas");
        gameObject.AddComponent<Canvas>();
        gameObject.AddComponent<RectTransform>().rect = new Rect(0, 0, 800, 600);
        gameObject.AddComponent<MainCanvas>();
        gameObject.SetActive(true);
        Assert.Equal(800f, MainCanvas.Width);
        Assert.Equal(new Vector2(800, 600), MainCanvas.Size);
        Object.Destroy(gameObject);
        Frames(1);
        Assert.Null((object) MainCanvas.Canvas);
        Assert.Throws<NullReferenceException>(() => MainCanvas.Height);
    }
}
