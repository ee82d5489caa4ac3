//------------------------------------------------------------------------------
// Builders used by AssociationConnectAction and ReferenceConnectAction, in the way of
// ActionBuilder: they tell which elements a connection may start from and join, and create
// the link.
//------------------------------------------------------------------------------
using System;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	#region AssociationBuilder class definition
	/// <summary>
	/// Factory class that can validate and create Association connections (entity to entity).
	/// </summary>
	public static class AssociationBuilder
	{
		public static bool CanAcceptSource(ModelElement candidate)
		{
			return candidate is Entity;
		}

		public static bool CanAcceptTarget(ModelElement candidate)
		{
			return candidate is Entity;
		}

		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
			bool result = CanAcceptSource(candidateSource);
			if (!result || candidateTarget == null)
			{
				return result;
			}
			return CanAcceptTarget(candidateTarget);
		}

		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (CanAcceptSourceAndTarget(source, target))
			{
				return new Association((Entity)source, (Entity)target);
			}
			throw new InvalidOperationException();
		}
	}
	#endregion

	#region ReferenceBuilder class definition
	/// <summary>
	/// Factory class that can validate and create the reference connections: a class or scenario
	/// using a contract, a class or an external contract (ClassUsesOperations), a layer using an
	/// external port (ExternalServiceReference), a data layer using an external component and an
	/// assembly referencing another one.
	/// </summary>
	public static class ReferenceBuilder
	{
		public static bool CanAcceptSource(ModelElement candidate)
		{
			return candidate is TypeWithOperations || candidate is AbstractLayer || candidate is DotNetAssembly;
		}

		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
			bool result = CanAcceptSource(candidateSource);
			if (!result || candidateTarget == null)
			{
				return result;
			}
			if (candidateSource == candidateTarget)
			{
				return false;
			}
			if (candidateSource is TypeWithOperations)
			{
				return candidateTarget is ServiceContract || candidateTarget is ClassImplementation || candidateTarget is ExternalServiceContract;
			}
			if (candidateSource is DotNetAssembly)
			{
				return candidateTarget is DotNetAssembly;
			}
			return candidateTarget is ExternalPublicPort || (candidateSource is DataLayer && candidateTarget is ExternalComponent);
		}

		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (!CanAcceptSourceAndTarget(source, target))
			{
				throw new InvalidOperationException();
			}
			if (source is TypeWithOperations)
			{
				return new ClassUsesOperations((TypeWithOperations)source, (NamedElement)target);
			}
			if (source is DotNetAssembly)
			{
				return new AssemblyReferencesAssemblies((DotNetAssembly)source, (DotNetAssembly)target);
			}
			if (target is ExternalPublicPort)
			{
				return new ExternalServiceReference((AbstractLayer)source, (ExternalPublicPort)target);
			}
			return new DataLayerReferencesExternalComponent((DataLayer)source, (ExternalComponent)target);
		}
	}
	#endregion
}
