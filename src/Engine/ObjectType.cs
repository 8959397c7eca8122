/*
 * Object type keys; Character equals the string "Character" through nameof.
 */
namespace Game.Engine
{
    public static class ObjectType
    {
        public const string Character = nameof(Character);
    }
}
