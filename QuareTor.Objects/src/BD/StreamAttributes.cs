/*
 * Declares an empty serializable type used for PlayItemStreamInf's attributes field.
 */
using System;

namespace QuareTor.Objects.BD
{
    [Serializable()]
    public class StreamAttributes
    {
    }
}
