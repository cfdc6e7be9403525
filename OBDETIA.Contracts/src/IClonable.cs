/*
 * Pairs a typed Clone with ICloneable's object-returning Clone; implementers supply both.
 */
using System;

namespace OBDETIA.Contracts
{
    public interface IClonable<T> : ICloneable
    {
        T Clone();
    }
}
