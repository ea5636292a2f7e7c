using System.Collections.Generic;

namespace Data.Tiling
{
    public abstract class RegularTiling<T>
    {
        /// <summary>
        /// The spacing between the centres of neighbouring tiles.
        /// </summary>
        public abstract float Distance { get; }

        public abstract IEnumerable<T> Tiles();

        public abstract IEnumerable<Neighbourhood<T>> Neighbours();
    }
}
