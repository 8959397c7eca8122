// A small replacement of the Atomic framework, written from this project's calls and not the
// framework itself: the attributes that mark sections, keyed values and object types.
using System;

namespace Atomic.Objects
{
    /// <summary>
    /// Marks a field whose object's own [Get] fields are gathered into the behaviour as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SectionAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a field whose value the behaviour hands out under the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class GetAttribute : Attribute
    {
        public readonly string Key;

        /// <summary>
        /// False keeps a value already gathered under the same key.
        /// </summary>
        public readonly bool Override;

        public GetAttribute(string key, bool @override = true)
        {
            Key = key;
            Override = @override;
        }
    }

    /// <summary>
    /// Names the object types a behaviour is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class IsAttribute : Attribute
    {
        public IsAttribute(params string[] types)
        {
        }
    }
}
