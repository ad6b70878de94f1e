/*
 * Declares one base exception for dongle failures and four subclasses for specific cases, so a
 * catch of DongleException handles all five types.
 */
using System;

namespace QuareTor.Common.Exceptions
{
    public class DongleException : Exception
    {
        public DongleException()
        {
        }

        public DongleException(string message)
            : base(message)
        {
        }
    }

    public class DongleLibraryNotFoundException : DongleException
    {
        /// <summary>
        /// The subclasses have only a parameterless constructor, so each carries the default
        /// System.Exception message rather than custom text.
        /// </summary>
        public DongleLibraryNotFoundException()
        {
        }
    }

    public class DongleSignatureNotFoundException : DongleException
    {
        public DongleSignatureNotFoundException()
        {
        }
    }

    public class DongleLibraryInvalidSignature : DongleException
    {
        public DongleLibraryInvalidSignature()
        {
        }
    }

    public class DongleLibraryLoadException : DongleException
    {
        public DongleLibraryLoadException()
        {
        }
    }
}
