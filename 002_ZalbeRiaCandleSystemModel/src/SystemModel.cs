/*
 * Defines three layer domain classes for the Candle system model. Each is a Layer subclass created
 * in a store partition and set apart by a fixed Level value: 10 for data access, 50 for business,
 * 100 for presentation. Only the business layer changes merging: CanMerge accepts a Process
 * prototype, MergeRelate adds the merged process to Classes, and MergeDisconnect deletes only the
 * layer-to-class links so the process itself survives. The store constructors reach the Layer base
 * through the partition constructors.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

namespace ZalbeRia.Candle.SystemModel
{
	#region BusinessLayer


	[DisplayNameResource("ZalbeRia.Candle.SystemModel.BusinessLayer.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("57dcc631-d010-49cd-8cb9-f4a4b3aa4816")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.BusinessLayer.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class BusinessLayer : Layer
	{
		/// <summary>
		/// Same GUID as the DomainObjectId attribute on this class.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("57dcc631-d010-49cd-8cb9-f4a4b3aa4816");

		/// <summary>
		/// A null store becomes a null partition, passed on to the partition constructor instead of
		/// throwing here.
		/// </summary>
		public BusinessLayer(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		public BusinessLayer(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Fixed at 50, between DataAccessLayer (10) and PresentationLayer (100).
		/// </summary>
		public override short Level
		{
			get { return 50; }
		}

		/// <summary>
		/// Returns true for a root whose class is Process or derives from it. A null root, or any
		/// other class, falls through to the base class's decision.
		/// </summary>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			#region Validate parameters
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
			#endregion

			if (rootElement != null)
			{
				// Looking up the class metadata lets IsDerivedFrom also accept subclasses of
				// Process, not only an exact id match.
				DomainClassInfo elementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (elementClass.IsDerivedFrom(ZalbeRia.Candle.SystemModel.Process.DomainClassId))
				{
					return true;
				}
			}

			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Handles what CanMerge accepted. A Process is added to Classes and the base merge is
		/// skipped. Any other element goes to the base implementation.
		/// </summary>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			#region Validate parameters
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			#endregion

			Process processElement = sourceElement as Process;
			if (processElement != null)
			{
				//just relate the process to the layer's classes
				this.Classes.Add(processElement);

				// Returning here keeps the base merge logic from also acting on the process.
				return;
			}

			base.MergeRelate(sourceElement, elementGroup);
		}

		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			#region Validate parameters
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			#endregion

			// Mirrors MergeRelate: a Process gets special handling, and everything else goes to
			// the base disconnect.
			Process processElement = sourceElement as Process;
			if (processElement != null)
			{
				//delete only the merge links to the layer allowing the process to remain
				global::System.Collections.Generic.IEnumerable<ElementLink> mergeRelationships = LayerHasClassImplementations.GetLinks(this, processElement);
				foreach (ElementLink mergeRelationship in mergeRelationships)
				{
					// Listing both role ids tells Delete not to spread the deletion across either
					// end. Neither the layer nor the process is removed along with the link.
					mergeRelationship.Delete(LayerHasClassImplementations.LayerDomainRoleId, LayerHasClassImplementations.ClassImplementationDomainRoleId);
				}

				return;
			}

			base.MergeDisconnect(sourceElement);
		}
	}
	#endregion
}
namespace ZalbeRia.Candle.SystemModel
{
    [DomainObjectId("565eabb5-4b50-4fff-bdaf-c00c5c8f72ef")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.DataAccessLayer.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.DataAccessLayer.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    public class DataAccessLayer : Layer
    {
        /// <summary>
        /// Same GUID as the DomainObjectId attribute on this class.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("565eabb5-4b50-4fff-bdaf-c00c5c8f72ef");

        /// <summary>
        /// A null store becomes a null partition, handled by the partition constructor.
        /// </summary>
        public DataAccessLayer(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        public DataAccessLayer(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        public override short Level
        {
            // The lowest Level of the three layers.
            get { return 10; }
        }
    }
}
namespace ZalbeRia.Candle.SystemModel
{
    [DomainObjectId("91e8e06c-e29e-4507-ab86-1c9c84603e37")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.PresentationLayer.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.PresentationLayer.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    public class PresentationLayer : Layer
    {
        /// <summary>
        /// Same GUID as the DomainObjectId attribute on this class.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("91e8e06c-e29e-4507-ab86-1c9c84603e37");

        public PresentationLayer(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        public PresentationLayer(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        public override short Level
        {
            // The highest Level of the three layers, above business (50) and data access (10).
            get { return 100; }
        }
    }
}
