using System;
using System.IO;
using System.Runtime.InteropServices;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ZalbeRia.VSDM.DependenciesModel
{
    [DomainObjectId("2a110261-4d38-45ea-8f4c-09d66415a284")]
    [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ArtifactElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ArtifactElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    [ValidationState(ValidationState.Enabled)]
    public class ArtifactElement : ExternalElement
    {
        #region Validation
        /// <summary>
        /// Despite its name, this only checks that FilePath is set; uniqueness is not tested here.
        /// </summary>
        [ValidationMethod(ValidationCategories.Open | 
                    ValidationCategories.Menu)]
        void ValidateIsUnique(ValidationContext context)
        {
            // Check if FilePath is valid.
            if (String.IsNullOrEmpty(this.FilePath))
            {
                // the FilePath property must be set.
                DslValidationUtility.ReportViolation(context, DslViolationId.E1007InvalidFileName, this, this.DisplayName);
                return;
            }


        }


        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu)]
        private void ValidateMustBeReferenced(ValidationContext context)
        {
            // Warns when no Reference link points at this artifact.
            if (Reference.GetLinksToReferencedBy(this).Count == 0)
            {
                DslValidationUtility.ReportViolation(context, DslViolationId.W1009ElementIsNotReferenced, this, this.DisplayName);
            }
        }


        #endregion

        #region Constructor UI
        [ChildElementCreation]
        public ArtifactElement(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Starts as an empty string, so FilePath is never null unless a null is assigned.
        /// </summary>
        private string filePathPropertyStorage = String.Empty;

        [ChildElementCreation]
        public ArtifactElement(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {

        }
        #endregion

        #region #region DomainObject Ids

        /// <summary>
        /// DomainClass ArtifactElement Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0x2a110261, 0x4d38, 0x45ea, 0x8f, 0x4c, 0x09, 0xd6, 0x64, 0x15, 0xa2, 0x84);
        /// <summary>
        /// DomainProperty FilePath Id.
        /// </summary>
        public static readonly Guid FilePathDomainPropertyId = new Guid(0x217b958b, 0x85bb, 0x48bf, 0x94, 0x29, 0xc9, 0xde, 0x64, 0xff, 0x47, 0x32);
        #endregion

        #region #region Domain Properties

        #region FilePath
        /// <summary>
        /// Strongly-typed handler for the FilePath domain property.
        /// </summary>
        /// <remarks>
        /// Returns a string.
        /// </remarks>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ArtifactElement/FilePath.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ArtifactElement/FilePath.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DomainObjectId("217b958b-85bb-48bf-9429-c9de64ff4732")]
        public string FilePath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.filePathPropertyStorage;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Writes go through the handler so the store sees the change and it can be undone,
                // rather than setting the field directly.
                FilePathPropertyHandler.Instance.SetValue(this, value);
            }
        }

        /// <summary>
        /// DomainProperty ValueHandler for FilePath domain property.
        /// </summary>
        /// <remarks>
        /// Makes sure that the property value is updated in synch with the underlying store.
        /// </remarks>
        internal sealed class FilePathPropertyHandler : DomainPropertyValueHandler<ArtifactElement, string>
        {
            /// <summary>
            /// FilePath domain property values handler singleton instance.
            /// </summary>
            public static readonly FilePathPropertyHandler Instance = new FilePathPropertyHandler();
            
            private FilePathPropertyHandler()
            {				
            }                       

            /// <summary>
            /// One-to-one relationship with DomainProperty.Id.
            /// </summary>
            public sealed override Guid DomainPropertyId
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return ArtifactElement.FilePathDomainPropertyId;
                }
            }

            /// <summary>
            /// Gets value of FilePath domain property value handled by this handler for a given element.
            /// </summary>
            /// <param name="element">ArtifactElement instance.</param>
            /// <returns>System.String.</returns>
            public sealed override string GetValue(ArtifactElement element)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }				
                return element.filePathPropertyStorage;
            }

            /// <summary>
            /// Handles changes to the value of the FilePath domain property.
            /// </summary>
            /// <param name="element">ArtifactElement instance.</param>
            /// <param name="newValue">System.String. New value of the FilePath domain property.</param>
            public sealed override void SetValue(ArtifactElement element, string newValue)
            {
                if(element == null)
                {
                    throw new ArgumentNullException("element");
                }
                string oldValue = GetValue(element);
                // Skips the change events when the value is unchanged, so assigning the same path
                // records nothing.
                if(newValue != oldValue)
                {
					ValueChanging(element, oldValue, newValue);
                    element.filePathPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
                }
            }

        }

        #endregion
        #endregion

        #region #region Misc

        /// <summary>
        /// Two artifacts are equal when their paths name the same file as judged by
        /// Utils.IsSamePath, otherwise base equality applies.
        /// </summary>
        public override bool Equals(object obj)
        {
            ArtifactElement other = obj as ArtifactElement;
            if (other != null && Utils.IsSamePath(other.FilePath, this.FilePath))
                return true;

            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // Every artifact gets the same hash, because paths that IsSamePath treats as equal
            // may differ in text and any hash taken from the text could then disagree with Equals.
            return 0;
        }
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal override string GetDisplayNameValue()
        {
            // The display name is just the file name part, so artifacts in different folders can
            // show the same name.
            return Path.GetFileName(this.FilePath);
        }
        #endregion

    }


}
