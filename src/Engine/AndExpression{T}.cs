/*
 * Calls each boolean function with the same argument in list order and stops at the first false
 * result, so later functions are not invoked.
 */
namespace Game.Engine
{
    using System;
    using System.Collections.Generic;
    using Atomic.Elements;

    [Serializable]
    public sealed class AndExpression<T> : AtomicExpression<T, bool>
    {
        protected override bool Invoke(IReadOnlyList<IAtomicFunction<T, bool>> members, T args)
        {
            for (int i = 0, count = members.Count; i < count; i++)
            {
                if (!members[i].Invoke(args)) return false;
            }

            // Reached when every result was true or the list is empty.
            return true;
        }
    }    
}
