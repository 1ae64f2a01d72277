/*
 * Wraps a Vector2 so it compares and hashes by a rounded grid cell instead of by exact floats, so
 * positions falling in the same cell count as equal. Equality, Equals and GetHashCode all go
 * through GetCell with the vector's hashScale, which keeps equal values hashing alike when they
 * share a scale.
 */
using UnityEngine;

namespace Velsazo {
    public struct HashVector {
        public Vector2 vector;
        public float hashScale;
        public HashVector(float hashScale = 1) {
            this.vector = Vector2.zero;
            this.hashScale = hashScale;
        }

        public HashVector(Vector2 vector, float hashScale = 1) {
            this.vector = vector;
            this.hashScale = hashScale;
        }

        public override string ToString() {
            return string.Format("({0}, {1} / {2})", Mathf.RoundToInt(this.vector.x), Mathf.RoundToInt(this.vector.y), this.GetHashCode());
        }

        /// <summary>
        /// Equality compares grid cells. Each side uses its own hashScale, so operands with
        /// different scales are bucketed differently.
        /// </summary>
        public static bool operator ==(HashVector a, HashVector b) {
            return GetCell(a.vector, a.hashScale) == GetCell(b.vector, b.hashScale);
        }

        public static bool operator !=(HashVector a, HashVector b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            } else if (obj is HashVector) {
                return this == (HashVector)obj;
            } else if (obj is Vector2) {
                // A raw Vector2 has no scale of its own, so it is bucketed with this instance's
                // hashScale.
                return GetCell(this.vector, this.hashScale) == GetCell((Vector2)obj, this.hashScale);
            } else {
                return false;
            }
        }

        public override int GetHashCode() {
            return GetHashCode(this.vector, this.hashScale);
        }
        public static int GetHashCode(Vector2 position, float hashScale = 1) {
            var cell = GetCell(position, hashScale);
            return System.Tuple.Create(cell.Item1, cell.Item2).GetHashCode();
        }
        static (int, int) GetCell(Vector2 position, float hashScale) {
            // At hashScale 1, x = 0.0012 becomes 1.2 and x = 0.0008 becomes 0.8; both round to 1,
            // so they share a cell. A hashScale of 0 puts every vector in one cell.
            return (Mathf.RoundToInt(position.x * 1000 * hashScale) + 1073741823, Mathf.RoundToInt(position.y * 1000 * hashScale) + 1073741823);
        }
    }
}
