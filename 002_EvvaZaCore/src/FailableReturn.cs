/*
 * Pairs a result with the exceptions collected while producing it, and converts implicitly to the
 * bare result.
 */
using System;
using System.Collections.Generic;

namespace EvvaZa.Core
{
    public class FailableReturn<T>
    {
        public T Data { get; set; }
        
        public List<Exception> Exceptions { get; set; }

        /// <summary>
        /// Reads Exceptions.Count directly, so it throws if the list was set to null.
        /// </summary>
        public bool HasNoExceptions => Exceptions.Count == 0;

        public FailableReturn(T data, List<Exception> exceptions)
        {
            Data = data;
            Exceptions = exceptions;
        }
        
        public static implicit operator T(FailableReturn<T> value)
        {
            return value.Data;
        }
    }
}
