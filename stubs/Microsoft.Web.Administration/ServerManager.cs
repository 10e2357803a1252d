// STAND-IN for Microsoft.Web.Administration (the IIS configuration API, ServerManager and friends).
// Why: it belongs to the Windows IIS host and no package registry serves it; there is no IIS here.
// What it does instead: keeps sites, application pools and global modules in ONE XML file shaped like
// IIS's applicationHost.config, at the path in environment variable IIS_APPHOST_CONFIG (a missing file
// counts as an empty configuration; the parent folder is created on write):
//
//   <configuration>
//     <system.applicationHost>
//       <applicationPools>
//         <add name="P" managedRuntimeVersion="" managedPipelineMode="Integrated" state="Started" recycles="0" />
//       </applicationPools>
//       <sites>
//         <site name="S" id="1" state="Started">
//           <application path="/" applicationPool="P">
//             <virtualDirectory path="/" physicalPath="/srv/S" />
//           </application>
//           <bindings>
//             <binding protocol="http" bindingInformation="*:8080:S" />
//           </bindings>
//         </site>
//       </sites>
//     </system.applicationHost>
//     <system.webServer>
//       <globalModules>
//         <add name="WindowsAuthenticationModule" image="..." />
//       </globalModules>
//     </system.webServer>
//   </configuration>
//
// The "state" and "recycles" attributes are this stand-in's own record of runtime state (IIS keeps
// that in its running service, not in the file). Every new ServerManager reads the file; CommitChanges
// writes the configuration changes (adds, removes, property changes) but keeps the runtime state found
// in the file. Start, Stop and Recycle act at once, as IIS's runtime does: they write the file
// immediately (no CommitChanges needed) and update the object in memory; they need the site or pool
// to be committed already. Only the members the installer calls are provided (elements are in
// Elements.cs).

using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState
    {
        Starting = 0,
        Started = 1,
        Stopping = 2,
        Stopped = 3,
        Unknown = 4,
    }

    public enum ManagedPipelineMode
    {
        Integrated = 0,
        Classic = 1,
    }

    public sealed class ServerManager : IDisposable
    {
        internal const string PathVariable = "IIS_APPHOST_CONFIG";
        internal static readonly string[] RuntimeAttributes = { "state", "recycles" };

        private readonly string _path;
        private readonly XDocument _doc;

        public ServerManager()
        {
            _path = Environment.GetEnvironmentVariable(PathVariable);
            if (string.IsNullOrWhiteSpace(_path))
            {
                throw new InvalidOperationException(
                    "IIS stand-in: environment variable " + PathVariable + " (path of applicationHost.config) is not set.");
            }
            _doc = Load(_path);
            HostSection(_doc, "applicationPools");
            HostSection(_doc, "sites");
        }

        public SiteCollection Sites => new SiteCollection(HostSection(_doc, "sites"), this);

        public ApplicationPoolCollection ApplicationPools => new ApplicationPoolCollection(HostSection(_doc, "applicationPools"), this);

        public Configuration GetApplicationHostConfiguration() => new Configuration(_doc.Root, this);

        /// <summary>Writes the configuration; runtime state (state, recycles) is taken from the file.</summary>
        public void CommitChanges()
        {
            XDocument file = Load(_path);
            KeepRuntime(HostSection(file, "sites"), HostSection(_doc, "sites"), "site");
            KeepRuntime(HostSection(file, "applicationPools"), HostSection(_doc, "applicationPools"), "add");
            Save(_doc, _path);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Runtime action (Start, Stop, Recycle): changes the committed element in the file at once and
        /// copies the resulting runtime state onto the element in memory.
        /// </summary>
        internal void ChangeRuntime(XElement element, Action<XElement> change)
        {
            string section = element.Name.LocalName == "site" ? "sites" : "applicationPools";
            string name = (string)element.Attribute("name");
            XDocument file = Load(_path);
            XElement committed = FindByName(HostSection(file, section).Elements(element.Name), name);
            if (committed is null)
            {
                throw new InvalidOperationException(
                    $"'{name}' does not exist in the committed IIS configuration (call CommitChanges first).");
            }
            change(committed);
            Save(file, _path);
            foreach (string attribute in RuntimeAttributes)
            {
                if (committed.Attribute(attribute) is XAttribute a)
                {
                    element.SetAttributeValue(attribute, a.Value);
                }
            }
        }

        internal static XElement FindByName(IEnumerable<XElement> elements, string name) =>
            elements.FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));

        private static void KeepRuntime(XElement fromFile, XElement inMemory, string elementName)
        {
            foreach (XElement element in inMemory.Elements(elementName))
            {
                XElement committed = FindByName(fromFile.Elements(elementName), (string)element.Attribute("name"));
                if (committed is null)
                {
                    continue;
                }
                foreach (string attribute in RuntimeAttributes)
                {
                    if (committed.Attribute(attribute) is XAttribute a)
                    {
                        element.SetAttributeValue(attribute, a.Value);
                    }
                }
            }
        }

        private static XElement HostSection(XDocument doc, string name) =>
            Child(Child(doc.Root, "system.applicationHost"), name);

        internal static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child is null)
            {
                child = new XElement(name);
                parent.Add(child);
            }
            return child;
        }

        private static XDocument Load(string path)
        {
            if (!File.Exists(path))
            {
                return new XDocument(new XElement("configuration"));
            }
            XDocument doc = XDocument.Load(path);
            if (doc.Root is null || doc.Root.Name != "configuration")
            {
                throw new InvalidOperationException($"'{path}' is not an applicationHost configuration file.");
            }
            return doc;
        }

        private static void Save(XDocument doc, string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            doc.Save(path);
        }
    }
}
