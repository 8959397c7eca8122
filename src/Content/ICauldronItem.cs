/*
 * Contract for objects that report a cauldron pickup item definition, which may be null.
 */
using Game.Engine;
using JetBrains.Annotations;

namespace Game.Content
{
    public interface ICauldronItem
    {
        CauldronPickupItemSo? GetCauldronPickupItemSo();
    }
}
