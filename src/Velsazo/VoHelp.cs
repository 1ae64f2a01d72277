using System.Collections.Generic;
using UnityEngine;

namespace Velsazo {
  public static class VoHelp {
    public static float Round(float value, int digits) {
      return (float)System.Math.Round(value, digits);
    }

    public static T PickRandom<T>(List<T> list) {
      return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Ease-out: 0 gives 0 and 1 gives 1, fast at the start and slow at the end.
    /// </summary>
    public static float SmoothOut(float t) {
      return 1f - (1f - t) * (1f - t);
    }

    public static Color Alpha(Color color, float alpha) {
      color.a = alpha;
      return color;
    }
  }
}
