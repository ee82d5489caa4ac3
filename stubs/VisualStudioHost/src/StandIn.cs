// Stand-in for Visual Studio (a host that cannot run here): serves an interop interface (EnvDTE, Shell.Interop) from a
// plain object that has only the members the parts call, under the same names; any other member throws NotImplementedException.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudioHost
{
    public class StandIn : RealProxy, IRemotingTypeInfo
    {
        private readonly object target;
        private readonly Type[] types;

        private StandIn(object target, Type[] types) : base(types[0])
        {
            this.target = target;
            this.types = types;
        }

        /// <summary>The object seen as T (and the other interfaces given).</summary>
        public static T Create<T>(object target, params Type[] more)
        {
            return (T)new StandIn(target, new[] { typeof(T) }.Concat(more).ToArray()).GetTransparentProxy();
        }

        /// <summary>The object behind a stand-in made by Create (or the object itself).</summary>
        public static object Target(object proxy)
        {
            StandIn standIn = RemotingServices.IsTransparentProxy(proxy) ? RemotingServices.GetRealProxy(proxy) as StandIn : null;
            return standIn != null ? standIn.target : proxy;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (call.MethodName == "GetType") return new ReturnMessage(types[0], null, 0, call.LogicalCallContext, call);
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
            if (method == null) return new ReturnMessage(new NotImplementedException(types[0].Name + "." + call.MethodName + " (stand-in)"), call);
            object[] args = call.Args;
            try
            {
                object result = method.Invoke(target, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInstanceOfType(target) || types.Any(t => fromType.IsAssignableFrom(t));
        }

        public string TypeName { get; set; }
    }
}
