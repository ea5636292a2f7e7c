/*
 * Lazily creates tiles of type T on a square grid, keeps only cells inside a diamond-shaped band,
 * and stores each tile by its Index2. Cells appear only when requested through Tile or
 * InitializeCell. Each InitializeCells() pass adds the in-band neighbours of every cell created so
 * far, so repeated passes grow the set outward until the band is full. Tiles and Neighbours report
 * only cells already created.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Data.Tiling.Rectangular
{
    public class SquareTiling<T> : RegularTiling<T> where T : new()
    {
        public int width = 2;
        public int horizontal;
        public int height = 2;
        public int vertical;

        public float distance = 1;

        public override float Distance => distance;

        private readonly Dictionary<Index2, T> instances = new Dictionary<Index2, T>();

        /// <summary>
        /// A cell is in the band when x + y lies strictly within height of horizontal and x - y
        /// lies strictly within width of vertical. With the defaults (width 2, height 2, both
        /// offsets 0), only (0,0), (±1,0) and (0,±1) pass; (1,1) fails because 1 + 1 is not below
        /// 2.
        /// </summary>
        public bool IsValid(int x, int y) { return IsHorizontalOnLine(x, y, horizontal, height) && IsVerticalOnLine(x, y, vertical, width); }
        public bool IsHorizontalOnLine(int x, int y, int offset, int size) { return Math.Abs(x - offset + y) < size; }
        public bool IsVerticalOnLine(int x, int y, int offset, int size) { return Math.Abs(x - offset - y) < size; }

        public void InitializeCells()
        {
            // Iterates over a copy of the keys because each InitializeCells(index) call can add to
            // instances, and changing the live dictionary would break its enumeration.
            foreach (var index in new Dictionary<Index2, T>(instances).Keys)
            {
                InitializeCells(index);
            }
        }

        /// <summary>
        /// Creates the neighbours that lie inside the band.
        /// </summary>
        public void InitializeCells(Index2 index)
        {
            InitializeValidCell(index.x + 1, index.y + 1);
            InitializeValidCell(index.x + 1, index.y);
            InitializeValidCell(index.x + 1, index.y - 1);
            InitializeValidCell(index.x, index.y - 1);
            InitializeValidCell(index.x - 1, index.y - 1);
            InitializeValidCell(index.x - 1, index.y);
            InitializeValidCell(index.x - 1, index.y + 1);
            InitializeValidCell(index.x, index.y + 1);
        }

        public void InitializeCell(Index2 index)
        {
            if (!instances.ContainsKey(index))
            {
                Generate(index);
            }
        }

        public void InitializeCell(int x, int y) { InitializeCell(new Index2(x, y)); }
        private void InitializeValidCell(int x, int y) { if (IsValid(x, y)) InitializeCell(x, y); }

        private Vector2 Position(Index2 index) { return new Vector2(index.x * distance, index.y * distance); }
        private Vector2 Position(int x, int y) { return new Vector2(x * distance, y * distance); }

        /// <summary>
        /// Stores without checking for an existing key, so callers go through InitializeCell, which
        /// only generates absent cells.
        /// </summary>
        private void Generate(Index2 index)
        {
            var instance = new T();

            instances[index] = instance;
        }

        private void Generate(int x, int y) { Generate(new Index2(x, y)); }

        public T Tile(Index2 index)
        {
            // Out-of-band indices throw instead of creating a tile; valid ones are created on
            // first access.
            if (!IsValid(index.x, index.y)) throw new IndexOutOfRangeException();

            InitializeCell(index);

            return instances[index];
        }

        public T Tile(int x, int y) { return Tile(new Index2(x, y)); }

        public override IEnumerable<T> Tiles()
        {
            return new Dictionary<Index2, T>(instances).Values;
        }

        /// <summary>
        /// Pairs every created tile with each created tile whose key satisfies Index2.Neighbours.
        /// It compares all pairs, so cost grows with the square of the tile count.
        /// </summary>
        public override IEnumerable<Neighbourhood<T>> Neighbours()
        {
            return instances.Select(instance => new Neighbourhood<T>(instance.Value, 
                instances.Where(pair => instance.Key.Neighbours(pair.Key)).Select(pair => pair.Value)));
        }
    }
}
