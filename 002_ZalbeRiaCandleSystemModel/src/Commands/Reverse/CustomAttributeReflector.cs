/*
 * Reads named property values from a member's custom attributes through attribute metadata,
 * without creating attribute instances. MoveTo must run first to select an attribute;
 * GetPropertyValue then reads from that selection.
 */
namespace ZalbeRia.Candle.SystemModel.Commands.Reverse
{
    using System;
    using System.Reflection;

    internal class CustomAttributeReflector
    {
        private readonly MemberInfo _member;
        private CustomAttributeData _attribute;

        public CustomAttributeReflector(MemberInfo member)
        {
            _member                       = member;
        }

        public bool MoveTo(Type type)
        {
            _attribute                    = null;

            foreach (CustomAttributeData item in CustomAttributeData.GetCustomAttributes(_member))
            {
                // Types are compared by full name rather than by Type identity. Only the first
                // matching attribute is kept.
                if (item.Constructor.DeclaringType.FullName == type.FullName)
                {
                    _attribute            = item;

                    return true;
                }
            }

            return false;
        }

        public T GetPropertyValue<T>(string name)
        {
            if (_attribute != null)
            {
                // Only named arguments are searched, not constructor arguments. For example, `Name
                // = "a"` gives "a", and an unset name or no selected attribute gives default(T).
                foreach (CustomAttributeNamedArgument item in _attribute.NamedArguments)
                {
                    if (item.MemberInfo.Name == name)
                    {
                        return (T)item.TypedValue.Value;
                    }
                }
            }

            return default(T);
        }
    }
}
