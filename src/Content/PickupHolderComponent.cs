using UnityEngine;

namespace Game.Content
{
    /// <summary>
    /// A holder that allows both picking up and putting down: a character's hands or a table.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class PickupHolderComponent : PickupComponent
    {
    }
}
