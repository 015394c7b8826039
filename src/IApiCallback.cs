/*
 * Contract with a single method that receives a result as an untyped Object.
 */
using System;

namespace SdsApi
{
    public interface IApiCallback
    {
        void RequestCompleted(Object result);
    }
}
