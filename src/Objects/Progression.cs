namespace Objects {
    public interface Progression {
        /// <summary>
        /// How far along it is, from 0 to 1.
        /// </summary>
        float Progress();
    }
}
