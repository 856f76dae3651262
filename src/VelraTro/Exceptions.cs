/*
 * Two exception types with only a message constructor, which is the shape RequestBase.ResultAsync
 * needs when it creates TException for a failed status.
 */
using System;

namespace VelraTro
{
    public class GeneralException : Exception
    {
        public GeneralException(string message)
            : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message)
            : base(message)
        {
        }
    }
}
