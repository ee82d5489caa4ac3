using System;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Argument checks shared by the VSDM assemblies
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when <paramref name="argumentValue"/> is null
        /// </summary>
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when <paramref name="argumentValue"/> is null
        /// and <see cref="ArgumentException"/> when it is empty
        /// </summary>
        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            ArgumentNotNull(argumentValue, argumentName);
            if (argumentValue.Length == 0)
                throw new ArgumentException("The provided string argument must not be empty.", argumentName);
        }
    }
}
