// Stand-in for the Cyteren.Validate helper: argument checks.
using System;

namespace Cyteren.Validate
{
    public static class Validate
    {
        public static void NotNull(Object value, String name)
        {
            if (value == null) {
                throw new ArgumentNullException(name);
            }
        }
    }
}
