/*
 * Builds an object implementing interface T from a delegate. Of returns the transparent proxy, and
 * each call through it reaches Invoke, which passes the method's name and arguments to the
 * delegate and hands back its result.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VSDM.Tests.Designer
{
    /// <summary>An interface answered by a delegate (method name, arguments); unanswered calls return defaults.</summary>
    internal sealed class Fake<T> : RealProxy
    {
        private readonly Func<string, object[], object> _answer;
        private Fake(Func<string, object[], object> answer) : base(typeof(T)) { _answer = answer; }

        public static T Of(Func<string, object[], object> answer) { return (T)new Fake<T>(answer).GetTransparentProxy(); }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object result = _answer(method.Name, call.Args);
            // A null answer for a value return type such as bool becomes that type's default
            // (false). Void is excluded because Activator cannot instantiate it.
            if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                result = Activator.CreateInstance(method.ReturnType);
            // Null and 0 return no out or ref arguments to the caller.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
