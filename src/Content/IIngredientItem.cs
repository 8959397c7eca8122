/*
 * Contract for objects that report an ingredient pickup item definition, which may be null.
 */
using Game.Engine;
using JetBrains.Annotations;

namespace Game.Content
{
    public interface IIngredientItem
    {
        [CanBeNull] IngredientPickupItemSo GetIngredientPickupItemSo();
    }
}
