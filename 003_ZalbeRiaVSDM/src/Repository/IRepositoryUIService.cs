namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Interface that defines the prototype for services that must query a repository of VSDM Core or Application models
    /// This repository can be of differents type :
    ///    - Located on simple file system, packaged into solution .models folder or located within sln resources
    ///    - Located on a remote XML-WebService managing some kind of local copy cache
    /// </summary>
    public interface IRepositoryUIService
    {
        /// <summary>
        /// Creates an IRepositoryTreeView User Interface
        /// </summary>
        /// <param name="readOnly">Whether the underlying repository is read only or not</param>
        /// <returns>Returns an IRepositoryTreeView representing the standard VSDM repository</returns>
        IRepositoryTreeView CreateRepositoryTreeView(bool readOnly);
    }
}
