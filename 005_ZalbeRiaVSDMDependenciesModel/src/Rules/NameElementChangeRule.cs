using Microsoft.VisualStudio.Modeling;
using System.IO;

namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
    [RuleOn(typeof(Installer), FireTime = TimeToFire.LocalCommit)]
    [RuleOn(typeof(ArtifactElement), FireTime = TimeToFire.LocalCommit)]
    internal class NameElementChangeRule : ChangeRule
    {
        /// <summary>
        /// Automatically update a display name (Name is true for all NamedElements of the model)
        /// Update the Name with the base file name.
        /// </summary>
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            // The name always follows the file name of FilePath. For example, "C:\libs\Foo.dll"
            // gives "Foo.dll".
            if (e.ModelElement is ArtifactElement && e.DomainProperty.Id == ArtifactElement.FilePathDomainPropertyId)
            {
                var namedElement = e.ModelElement as ArtifactElement;
                namedElement.Name = Path.GetFileName(namedElement.FilePath);
            }

            // For an installer, the name comes from the file part of Command.
            if (e.ModelElement is Installer && e.DomainProperty.Id == Installer.CommandDomainPropertyId)
            {
                var namedElement = e.ModelElement as Installer;
                namedElement.Name = Path.GetFileName(namedElement.Command);
            }

        }
    }
    
}
