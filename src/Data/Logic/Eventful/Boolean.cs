namespace Data.Logic.Eventful
{
    /// <summary>
    /// A truth value that tells when it changes: Change on every transition, then True or False.
    /// </summary>
    public interface Boolean
    {
        delegate void ValueEvent();
        delegate void ChangeEvent(bool state);

        bool State { get; }

        event ValueEvent True;
        event ValueEvent False;
        event ChangeEvent Change;
    }
}
