using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using ZalbeRia.Candle.SystemModel.Strategies;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DataType is an abstract class and the base class for all types of models which can appear in a layer.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("35f6d4bd-f639-434e-9594-4f1e8a14d89c")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.DataType.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.DataType.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class DataType : 
			TypeMember,
			IShowCodeProperties, IHasNamespace
	{
		/// <summary>
		/// DataType domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x35f6d4bd, 0xf639, 0x434e, 0x95, 0x94, 0x4f, 0x1e, 0x8a, 0x14, 0xd8, 0x9c);

		#region Protected Constructor

		/// <summary>
		/// DataType constructor
		/// </summary>
		protected DataType(Partition partition, PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
#endregion

		#region References
		#region Domain roles
		/// <summary>
		/// RoleAware is PackageHasTypes.Types
		/// DomainRole is PackageHasTypes.Package
		/// </summary>
		public virtual global::ZalbeRia.Candle.SystemModel.Package Package
		{
			[DebuggerStepThrough]
			get
			{
				return DomainRoleInfo.GetLinkedElement(this, PackageHasTypes.TypeModelDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Package;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, PackageHasTypes.TypeModelDomainRoleId, value);
			}
		}
		#endregion
		#endregion

		#region Overriden code generation methods.

		/// <summary>
		/// References current strategies owner.
		/// </summary>
		public override CandleElement StrategiesOwner { get { return this.Package.StrategiesOwner; } }
		
		/// <summary>
		/// References current owner. All context variables are added in the ModelInfo dictionary. 
		/// </summary>
		public override ZalbeRia.Candle.SystemModel.Strategies.ICustomizableElement Owner { get { return this.Package; } }
		
		/// <summary>
		/// Returns the assembly-qualified name of the type. 
		/// </summary>
		public string AssemblyQualifiedName { get {
			// For example, with FullName "App.Model.Customer" and assembly name "App.Model", this
			// gives "App.Model.Customer, App.Model".
			return string.Format("{0}, {1}", FullName, DataLayer.AssemblyName); 
		} }

		/// <summary>
		/// Returns the layer the current element belongs to.
		/// </summary>
		public DataLayer DataLayer { get {
			// Null when the type is not yet in a package; AssemblyQualifiedName and LayerName use
			// the result without a check.
			return this.Package == null ? null : this.Package.Layer; 
		} }

		string IShowCodeProperties.LayerName { get {
			return DataLayer.Name; 
		} }
		
		string IShowCodeProperties.GetMemberName(string initialName)
		{
			return initialName; 
		}
		
		/// <summary>
		/// Returns the full name of the type.
		/// </summary>
		public override string ToString()
		{
			return this.FullName;
		}
		
		/// <summary>
		/// Returns the namespace of the current element.
		/// </summary>
		public string NamespaceDeclaration { get {
            ICustomizableElement owner = this.Owner;
            IHasNamespace ownerNs = null;
            // The walk starts at the owning package, and the first owner that implements
            // IHasNamespace supplies the namespace. If none is found, ownerNs stays null and the
            // return throws.
            while (owner != null)
            {
                if (owner is IHasNamespace)
                {
                    ownerNs = owner as IHasNamespace;
                    break;
                }
                owner = owner.Owner;
            }
			return ownerNs.NamespaceDeclaration;
		} }
		
		/// <summary>
		/// Returns the name (Fully Qualified Name) of the type. 
		/// </summary>
		public override string FullTypeName { get {
			return FullName;
		} }

		/// <summary>
		/// Represents the fully qualified name of the DataType.
		/// </summary>
		public override string FullName { get {
			// FullName is the namespace joined to Name by a single dot, and both ToString and
			// FullTypeName return it.
			return NamespaceDeclaration + '.' + Name; 
		} }

		#endregion  
	}
}
