/*
 * Reads each boolean member in list order and returns false at the first false value, or true when
 * none is false.
 */
namespace Game.Engine
{
    using System;
    using System.Collections.Generic;
    using Atomic.Elements;

    [Serializable]
    public sealed class AndExpression : AtomicExpression<bool>
    {
        protected override bool Invoke(IReadOnlyList<IAtomicValue<bool>> members)
        {
            for (int i = 0, count = members.Count; i < count; i++)
            {
                if (!members[i].Value) return false;
            }

            // An empty member list also returns true.
            return true;
        }
    }
}
