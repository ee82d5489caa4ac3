using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel.Dependencies
{
	/// <summary>
	/// One reference met by <see cref="ReferenceWalker"/>: the element referenced, the element it
	/// was reached from, and whether it lies in an external model.
	/// </summary>
	public class ReferenceItem
	{
		private readonly List<Guid> _ports = new List<Guid>();

		public ReferenceItem(object source, ModelElement element, bool isExternal)
		{
			Source = source;
			Element = element;
			IsExternal = isExternal;
		}

		public object Source { get; private set; }
		public ModelElement Element { get; private set; }
		public bool IsExternal { get; private set; }

		/// <summary>Ids of the ports (public assemblies, contracts) the reference goes through; empty for all.</summary>
		public List<Guid> Ports
		{
			get { return _ports; }
		}
	}

	/// <summary>
	/// Visitor of a reference walk; Accept returns false to skip the references of an element.
	/// </summary>
	public interface IReferenceVisitor
	{
		bool Accept(ReferenceItem item);
		void ExitElement(ReferenceItem item);
	}

	/// <summary>
	/// Context handed to <see cref="IHasReferences.GetReferences"/> during a walk.
	/// </summary>
	public class ReferenceContext
	{
		private readonly List<Guid> _ports;

		public ReferenceContext(ConfigurationMode mode, ReferenceScope scope, List<Guid> ports, bool isExternal)
		{
			Mode = mode;
			Scope = scope;
			_ports = ports;
			IsExternal = isExternal;
		}

		public ConfigurationMode Mode { get; private set; }
		public ReferenceScope Scope { get; private set; }
		public bool IsExternal { get; private set; }

		/// <summary>True when no port was named or the port is one of them.</summary>
		public bool CheckPort(Guid portId)
		{
			return _ports == null || _ports.Count == 0 || _ports.Contains(portId);
		}
	}

	/// <summary>
	/// Current configuration of a walk; matches the configuration modes of links
	/// ("*", or a comma list of names, "!Name" for all but Name).
	/// </summary>
	public class ConfigurationMode
	{
		public ConfigurationMode(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public bool CheckConfigurationMode(string configurationMode)
		{
			if (string.IsNullOrEmpty(configurationMode) || configurationMode == "*" || Name == "*")
				return true;
			foreach (string item in configurationMode.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string s = item.Trim();
				if (s.Length == 0)
					continue;
				bool accept = true;
				if (s[0] == '!' && s.Length > 1)
				{
					accept = false;
					s = s.Substring(1).Trim();
				}
				if (Utils.StringCompareEquals(s, Name) == accept)
					return true;
			}
			return false;
		}
	}
}

namespace ZalbeRia.Candle.SystemModel
{
	using System.Collections.Generic;
	using ZalbeRia.Candle.SystemModel.Dependencies;

	/// <summary>
	/// A model element whose references <see cref="ReferenceWalker"/> follows.
	/// </summary>
	public interface IHasReferences
	{
		IEnumerable<ReferenceItem> GetReferences(ReferenceContext context);
	}
}
