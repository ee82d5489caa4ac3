using System;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>A member of a type (property, argument, enum value), seen by its element id.</summary>
	public interface ITypeMember
	{
		Guid Id { get; }
	}

	/// <summary>An argument of an operation.</summary>
	public interface IArgument : ITypeMember
	{
	}

	/// <summary>A type whose generated code can be shown (layer and member names).</summary>
	public interface IShowCodeProperties
	{
		string LayerName { get; }
		string GetMemberName(string initialName);
	}

	/// <summary>An element that declares a namespace for the types below it.</summary>
	public interface IHasNamespace
	{
		string NamespaceDeclaration { get; }
	}

	/// <summary>An owner of the namespace resolver used along the strategies chain.</summary>
	public interface IProvidesNamespaceResolver
	{
		StandardNamespaceResolver NamespaceResolver { get; }
	}

	/// <summary>An element whose children are listed in the detail view.</summary>
	public interface IHasChildren
	{
		Store Store { get; }
		Guid Id { get; }
	}

	/// <summary>An element that has a detail view.</summary>
	public interface ISupportDetailView
	{
	}

	/// <summary>A layer with a level, sorted in its layer package.</summary>
	public interface ISortedLayer
	{
		short Level { get; }
	}

	/// <summary>A shape that arranges its child shapes.</summary>
	public interface ISupportArrangeShapes
	{
		void ArrangeShapes();
	}

	/// <summary>Resolves the namespace of a package from its name.</summary>
	public class StandardNamespaceResolver
	{
		public virtual string Resolve(string name)
		{
			return name;
		}
	}
}

namespace ZalbeRia.Candle.SystemModel.Commands
{
	/// <summary>A designer command: visibility, enabled state and execution.</summary>
	public interface ICommand
	{
		bool Enabled { get; }
		void Exec();
		bool Visible();
	}
}
