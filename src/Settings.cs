using System;
using System.Runtime.Serialization;

namespace mySozluk
{
    /// <summary>
    /// The user's settings, stored as JSON under "MySet" in the application settings.
    /// </summary>
    [DataContract]
    public class Settings
    {
        [DataMember]
        public String Displaylanguage { get; set; }
    }
}
