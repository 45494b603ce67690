/*
 * An exception type that adds only the two standard constructors, one without a message and one
 * with.
 */
using System;

using WordSlide.GameCore;

namespace WordSlide.LevelSelection
{
    class MixedLevelsException : Exception
    {
        internal MixedLevelsException() : base()
        {

        }

        internal MixedLevelsException(string message) : base(message)
        {

        }
    }
}
