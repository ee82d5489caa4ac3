using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ZalbeRia.VSDM.Deployment
{
    /// <summary>
    /// Manifest data contained in version.xml
    /// Used to view published applications versions and for cleanup process when republishing
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName="manifest")]
    public class ClickOnceManifestData
    {
        /// <summary>
        /// Gets or sets the name of the click once office application. (hi/gate based)
        /// </summary>
        /// <value>The name of the office application.</value>
        [XmlElement("name")]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the version of the office application.
        /// </summary>
        /// <value>The version of the office application.</value>
        [XmlElement("version")]
        public string Version { get; set; }
        /// <summary>
        /// Gets or sets the users or groups authorized for this application.
        /// </summary>
        /// <value>The list of users or groups.</value>
        [XmlArray("authorization")]
        [XmlArrayItem("userOrGroup")]
        public List<string> Authorizations { get; set; }
        /// <summary>
        /// Gets the authorization string (deny,user1,user2,group1...)
        /// </summary>
        /// <value>The authorization string.</value>
        [XmlIgnore]
        public string AuthorizationString
        {
            get
            {
                // A null list gives an empty string, not null.
                if(this.Authorizations == null)
                {
                    return string.Empty;
                }

                // Entries are joined with "," only. For example ["deny","u1","g1"] gives
                // "deny,u1,g1".
                return string.Join(",", this.Authorizations.ToArray());
            }
        }
        /// <summary>
        /// Gets or sets the publish date.
        /// </summary>
        /// <value>The publish date.</value>
        [XmlElement("updateDate")]
        public DateTime PublishDate
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the publishing status (TEST or RELEASE)
        /// </summary>
        /// <value>The status.</value>
        [XmlElement("scope")]
        public string Status
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Min Date value.
        /// </summary>
        /// <value>The Min Date value.</value>
        [XmlElement("minDate")]
        public DateTime? MinDate
        {
            get;
            set;
        }

    }
}
