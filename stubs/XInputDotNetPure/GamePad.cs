// Stand-in for XInputDotNetPure: the game pads' vibration, kept as state per player (nothing shakes).
using System.Collections.Generic;

namespace XInputDotNetPure
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }

    public static class GamePad
    {
        static readonly Dictionary<PlayerIndex, (float left, float right)> vibration = new Dictionary<PlayerIndex, (float, float)>();

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
            => vibration[playerIndex] = (leftMotor, rightMotor);

        /// <summary>For the host: the motors' speeds last set for the player (0, 0 when never set).</summary>
        public static (float left, float right) GetVibration(PlayerIndex playerIndex)
            => vibration.TryGetValue(playerIndex, out var v) ? v : (0f, 0f);
    }
}
