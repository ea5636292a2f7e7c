using System;

namespace Data
{
    public readonly record struct Index2(int x, int y)
    {
        /// <summary>
        /// True for the eight cells around this one, diagonals included, and false for itself.
        /// </summary>
        public bool Neighbours(Index2 other)
        {
            return Math.Max(Math.Abs(other.x - x), Math.Abs(other.y - y)) == 1;
        }
    }
}
