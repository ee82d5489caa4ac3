/*
 * Tests the Candle code-model helpers against hand-made EnvDTE objects. Fake is a remoting proxy
 * that answers property getters from a name-to-value table and turns element arrays into
 * enumerable collections, so a tree of namespaces, classes and members can be built without Visual
 * Studio. The walker test runs CodeModelWalker over such a tree with a Visitor that records each
 * call, then runs it again with a stop name. The reflector test reaches the internal
 * CustomAttributeReflector by reflection and reads the attribute on the tagged field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using Xunit;
using ZalbeRia.Candle.SystemModel.CodeGeneration.CodeModel;

namespace Candle.Tests.Designer
{
	public class CodeModelTests
	{
		/// <summary>An EnvDTE object answering by member name from a table; it casts to any interface (a code element is also a CodeNamespace or CodeType).</summary>
		private sealed class Fake : RealProxy, IRemotingTypeInfo
		{
			private readonly Dictionary<string, object> _answers;
			/// <summary>
			/// The base type only sets what the proxy first claims to be; CanCastTo below lets it
			/// pass for any other interface.
			/// </summary>
			private Fake(Dictionary<string, object> answers) : base(typeof(CodeElement)) { _answers = answers; }

			/// <summary>Property names and values; a value given as object[] is a collection of code elements.</summary>
			public static object Of(params object[] nameValues)
			{
				var answers = new Dictionary<string, object>();
				for (int i = 0; i < nameValues.Length; i += 2)
				{
					object[] items = nameValues[i + 1] as object[];
					// Property reads reach Invoke as calls to their getter methods, hence the get_
					// prefix. An array becomes a nested Fake whose only answer is GetEnumerator,
					// so foreach over CodeElements or Members walks the given items.
					answers["get_" + nameValues[i]] = items != null ? new Fake(new Dictionary<string, object> { { "GetEnumerator", items } }).GetTransparentProxy() : nameValues[i + 1];
				}
				return new Fake(answers).GetTransparentProxy();
			}

			public static object Element(vsCMElement kind, string name, params object[] members)
			{
				return Of("Kind", kind, "Name", name, "FullName", name, "Members", members);
			}

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				object result;
				// A member missing from the table answers null, as TryGetValue leaves result at
				// its default.
				_answers.TryGetValue(call.MethodName, out result);
				// The collection fake stores the raw array under GetEnumerator, so the array's own
				// enumerator is returned here.
				if (result is object[]) result = ((object[])result).GetEnumerator();
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}

			public string TypeName { get; set; }
			public bool CanCastTo(Type fromType, object o) { return fromType.IsInterface; }
		}

		private sealed class Visitor : ICodeModelVisitor
		{
			public readonly List<string> Seen = new List<string>();
			public string StopAt;
			public void BeginTraverse(FileCodeModel fcm) { Seen.Add("begin"); }
			public void EndTraverse(FileCodeModel fcm) { Seen.Add("end"); }
			public void Visit(CandleCodeNamespace element) { Add("namespace", element); }
			public void Visit(CandleCodeClass element) { Add("class", element); }
			public void Visit(CandleCodeFunction element) { Add("function", element); }
			public void Visit(CandleCodeProperty element) { Add("property", element); }
			public void Visit(CandleCodeElement element) { Add("other", element); }

			private void Add(string kind, CandleCodeElement element)
			{
				Seen.Add(kind + " " + element.Name + (element.Parent == null ? "" : " in " + element.Parent.Name));
				// The element is recorded before the throw, so the stopping element still appears
				// in Seen.
				if (element.Name == StopAt) throw new CodeModelWalker.ExitException();
			}
		}

		/// <summary>K5: CodeModelWalker walks the namespaces of a file code model down to type members; ExitException stops it before EndTraverse.</summary>
		[Fact]
		public void WalkerVisitsNamespacesAndTheirMembers()
		{
			object order = Fake.Element(vsCMElement.vsCMElementClass, "Order",
				Fake.Element(vsCMElement.vsCMElementFunction, "Total"), Fake.Element(vsCMElement.vsCMElementProperty, "Id"));
			object shop = Fake.Element(vsCMElement.vsCMElementNamespace, "Shop", order, Fake.Element(vsCMElement.vsCMElementVariable, "x"));
			object stray = Fake.Element(vsCMElement.vsCMElementClass, "Stray");
			// Stray is a class outside any namespace; the expected list has no entry for it.
			FileCodeModel fcm = (FileCodeModel)Fake.Of("CodeElements", new[] { shop, stray });

			Visitor visitor = new Visitor();
			new CodeModelWalker(visitor).Traverse(fcm);
			// Members come in table order (Order before x inside Shop, Total before Id inside
			// Order), each reported with its parent's name.
			Assert.Equal(new[] { "begin", "namespace Shop", "class Order in Shop", "function Total in Order", "property Id in Order", "other x in Shop", "end" }, visitor.Seen);

			visitor = new Visitor { StopAt = "Total" };
			new CodeModelWalker(visitor).Traverse(fcm);
			// With StopAt set to Total, nothing after "function Total in Order" is recorded, not
			// even "end".
			Assert.Equal(new[] { "begin", "namespace Shop", "class Order in Shop", "function Total in Order" }, visitor.Seen);
		}

		/// <summary>
		/// Sets ElementName and Order but not Namespace, which the reflector test expects to read
		/// as null.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName = "n", Order = 2)]
		private int tagged = 0;

		/// <summary>K5: CustomAttributeReflector (internal and called by nothing in the program, so reached by reflection) finds an attribute by full name and reads its named arguments; an unset one gives the default.</summary>
		[Fact]
		public void ReflectorReadsNamedArgumentsOfAnAttribute()
		{
			Type type = typeof(CodeModelWalker).Assembly.GetType("ZalbeRia.Candle.SystemModel.Commands.Reverse.CustomAttributeReflector", true);
			// The reflector is built from the FieldInfo of tagged, found as a private instance
			// field of this class.
			object reflector = Activator.CreateInstance(type, new object[] { GetType().GetField("tagged", BindingFlags.Instance | BindingFlags.NonPublic) });
			Func<Type, bool> moveTo = t => (bool)type.GetMethod("MoveTo").Invoke(reflector, new object[] { t });
			// GetPropertyValue is generic, so each call closes it over the expected result type
			// before invoking it.
			Func<Type, string, object> get = (t, n) => type.GetMethod("GetPropertyValue").MakeGenericMethod(t).Invoke(reflector, new object[] { n });
			// The field has no XmlAttribute, so MoveTo gives false; it gives true for the
			// XmlElement it does carry.
			Assert.False(moveTo(typeof(System.Xml.Serialization.XmlAttributeAttribute)));
			Assert.True(moveTo(typeof(System.Xml.Serialization.XmlElementAttribute)));
			Assert.Equal("n", get(typeof(string), "ElementName"));
			Assert.Equal(2, get(typeof(int), "Order"));
			Assert.Null(get(typeof(string), "Namespace"));
		}
	}
}
