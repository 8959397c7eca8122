/*
 * Key strings for movement, rotation and transform values. nameof makes each key equal its
 * identifier, so MovementAPI.MoveSpeed is "MoveSpeed". Movement and rotation share one pattern of
 * speed, direction, active flag and condition.
 */
namespace Game.Engine
{
    public static class MovementAPI
    {
        public const string MoveSpeed = nameof(MoveSpeed);
        public const string MoveDirection = nameof(MoveDirection);
        public const string IsMoving = nameof(IsMoving);
        public const string MoveCondition = nameof(MoveCondition);
    }
    
    public static class RotationAPI
    {
        public const string RotationSpeed = nameof(RotationSpeed);
        public const string RotationDirection = nameof(RotationDirection);
        public const string IsRotating = nameof(IsRotating);
        public const string RotationCondition = nameof(RotationCondition);
    }

    /// <summary>
    /// Transform keys cover the object itself, its active state, position, rotation and forward
    /// vector.
    /// </summary>
    public static class TransformAPI
    {
        public const string Transform = nameof(Transform);
        public const string ActiveSelf = nameof(ActiveSelf);
        public const string Position = nameof(Position);
        public const string Rotation = nameof(Rotation);
        public const string Forward = nameof(Forward);
    }
}
