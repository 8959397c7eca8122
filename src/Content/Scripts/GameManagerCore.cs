using System;

namespace Game.Content.Scripts
{
    /// <summary>
    /// The game's core section; it holds no state yet.
    /// </summary>
    [Serializable]
    public sealed class GameManagerCore : IDisposable
    {
        public void Compose()
        {
        }

        public void OnUpdate(float deltaTime)
        {
        }

        public void Dispose()
        {
        }
    }
}
