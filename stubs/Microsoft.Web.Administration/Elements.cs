// STAND-IN for Microsoft.Web.Administration (IIS) — the configuration elements and collections.
// Why: Windows IIS host, not served by any registry. Each object wraps an element of the XML file
// described at the top of ServerManager.cs; only the members the installer calls are provided.

using System.Collections;
using System.Globalization;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// Wraps nodes of the one XML tree a ServerManager holds. Each wrapper reads and writes
    /// attributes of its XElement directly, so edits are visible at once to every other wrapper
    /// over the same node. Collections build a fresh list of wrappers from the child elements on
    /// each enumeration. Add and Remove edit the tree in memory, while Start, Stop and Recycle go
    /// through ServerManager.ChangeRuntime. Unlike IIS, no schema stands behind the elements, so
    /// values are plain strings rather than typed values with defaults.
    /// </summary>
    public class ConfigurationElement
    {
        internal readonly XElement Element;
        internal readonly ServerManager Manager;

        internal ConfigurationElement(XElement element, ServerManager manager)
        {
            Element = element;
            Manager = manager;
        }

        /// <summary>Attribute value as text (null when the attribute is absent).</summary>
        public object this[string attributeName]
        {
            // An absent attribute gives null and every present one gives a string here, unlike
            // IIS, whose indexer returns the schema's typed value and the schema default for an
            // attribute that is not set.
            get => (string)Element.Attribute(attributeName);
            set => Element.SetAttributeValue(attributeName, value is null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public ConfigurationAttributeCollection Attributes => new ConfigurationAttributeCollection(Element);

        internal string Text(string attributeName) => (string)Element.Attribute(attributeName);

        internal static ObjectState ParseState(string state)
        {
            // A site or pool without a recorded state counts as started, as IIS starts them by default.
            if (state is null)
            {
                return ObjectState.Started;
            }
            return Enum.TryParse(state, true, out ObjectState parsed) ? parsed : ObjectState.Unknown;
        }
    }

    public sealed class ConfigurationAttribute
    {
        private readonly XAttribute _attribute;

        internal ConfigurationAttribute(XAttribute attribute) => _attribute = attribute;

        public object Value
        {
            get => _attribute.Value;
            set => _attribute.Value = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }

    public sealed class ConfigurationAttributeCollection
    {
        private readonly List<ConfigurationAttribute> _items;

        /// <summary>
        /// Only attributes actually written in the XML are listed, unlike IIS, whose collection
        /// also holds every schema attribute left at its default, so an index can point at a
        /// different attribute than in IIS.
        /// </summary>
        internal ConfigurationAttributeCollection(XElement element) =>
            _items = element.Attributes().Select(a => new ConfigurationAttribute(a)).ToList();

        public ConfigurationAttribute this[int index] => _items[index];
    }

    /// <summary>The whole file; sections are addressed by path, e.g. "system.webServer/globalModules".</summary>
    public sealed class Configuration
    {
        private readonly XElement _root;
        private readonly ServerManager _manager;

        internal Configuration(XElement root, ServerManager manager)
        {
            _root = root;
            _manager = manager;
        }

        public ConfigurationSection GetSection(string sectionPath)
        {
            XElement element = _root;
            foreach (string part in sectionPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Missing elements along the path are created, so any path yields a section,
                // unlike IIS, which throws for a section its schema does not define.
                element = ServerManager.Child(element, part);
            }
            return new ConfigurationSection(element, _manager);
        }
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        public ConfigurationElementCollection GetCollection() => new ConfigurationElementCollection(Element, Manager);
    }

    /// <summary>The &lt;add&gt; entries of a section.</summary>
    public sealed class ConfigurationElementCollection : ConfigurationElement, IEnumerable<ConfigurationElement>
    {
        internal ConfigurationElementCollection(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        /// <summary>
        /// Only &lt;add&gt; children are listed, and &lt;remove&gt; or &lt;clear&gt; entries are
        /// not applied, unlike IIS, which yields the merged collection.
        /// </summary>
        public IEnumerator<ConfigurationElement> GetEnumerator() =>
            Element.Elements("add").Select(e => new ConfigurationElement(e, Manager)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class SiteCollection : IEnumerable<Site>
    {
        private static readonly char[] InvalidCharacters = { '\\', '/', '?', ';', ':', '@', '&', '=', '+', '$', ',', '|', '"', '<', '>', '*' };

        private readonly XElement _sites;
        private readonly ServerManager _manager;

        internal SiteCollection(XElement sites, ServerManager manager)
        {
            _sites = sites;
            _manager = manager;
        }

        public static char[] InvalidSiteNameCharacters() => (char[])InvalidCharacters.Clone();

        /// <summary>The site of that name (case-insensitive), or null.</summary>
        public Site this[string name] =>
            ServerManager.FindByName(_sites.Elements("site"), name) is XElement e ? new Site(e, _manager) : null;

        /// <summary>
        /// New site (state Started) with one binding and a root application "/" whose virtual
        /// directory "/" points at physicalPath. Written by CommitChanges.
        /// </summary>
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The site name must not be empty.", nameof(name));
            }
            if (name.IndexOfAny(InvalidCharacters) >= 0)
            {
                throw new ArgumentException($"Invalid site name '{name}': it contains a character IIS does not allow.", nameof(name));
            }
            if (ServerManager.FindByName(_sites.Elements("site"), name) is not null)
            {
                throw new InvalidOperationException($"Cannot add duplicate collection entry of type 'site' with unique key attribute 'name' set to '{name}'.");
            }
            if (string.IsNullOrWhiteSpace(bindingProtocol))
            {
                throw new ArgumentException("The binding protocol must not be empty.", nameof(bindingProtocol));
            }
            if (Binding.ParseEndPoint(bindingInformation) is null)
            {
                throw new ArgumentException($"Invalid binding information '{bindingInformation}': expected 'ip:port:host' with a port from 1 to 65535.", nameof(bindingInformation));
            }

            long id = _sites.Elements("site")
                .Select(e => long.TryParse((string)e.Attribute("id"), out long n) ? n : 0)
                .DefaultIfEmpty(0)
                .Max() + 1;
            XElement site = new XElement("site",
                new XAttribute("name", name),
                new XAttribute("id", id.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("state", nameof(ObjectState.Started)),
                new XElement("application",
                    new XAttribute("path", "/"),
                    new XElement("virtualDirectory",
                        new XAttribute("path", "/"),
                        new XAttribute("physicalPath", physicalPath ?? string.Empty))),
                new XElement("bindings",
                    new XElement("binding",
                        new XAttribute("protocol", bindingProtocol),
                        new XAttribute("bindingInformation", bindingInformation))));
            _sites.Add(site);
            return new Site(site, _manager);
        }

        public void Remove(Site element)
        {
            if (element is null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (element.Element.Parent == _sites)
            {
                element.Element.Remove();
            }
        }

        public IEnumerator<Site> GetEnumerator() =>
            _sites.Elements("site").Select(e => new Site(e, _manager)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        public string Name
        {
            get => Text("name");
            set => this["name"] = value;
        }

        /// <summary>Always true: every site lives in the one configuration file.</summary>
        public bool IsLocallyStored => true;

        public ObjectState State => ParseState(Text("state"));

        public BindingCollection Bindings => new BindingCollection(ServerManager.Child(Element, "bindings"), Manager);

        public ApplicationCollection Applications => new ApplicationCollection(Element, Manager);

        public ApplicationDefaults ApplicationDefaults => new ApplicationDefaults(Element);

        /// <summary>Acts at once (writes the file); the site must be committed.</summary>
        public ObjectState Start()
        {
            Manager.ChangeRuntime(Element, e => e.SetAttributeValue("state", nameof(ObjectState.Started)));
            return State;
        }

        /// <summary>Acts at once (writes the file); the site must be committed.</summary>
        public ObjectState Stop()
        {
            Manager.ChangeRuntime(Element, e => e.SetAttributeValue("state", nameof(ObjectState.Stopped)));
            return State;
        }
    }

    /// <summary>
    /// The site's application defaults. Setting ApplicationPoolName writes the applicationPool attribute
    /// of every application of the site (the file keeps the pool on each &lt;application&gt;).
    /// </summary>
    public sealed class ApplicationDefaults
    {
        private readonly XElement _site;

        internal ApplicationDefaults(XElement site) => _site = site;

        public string ApplicationPoolName
        {
            get => (string)_site.Elements("application").FirstOrDefault(a => (string)a.Attribute("path") == "/")?.Attribute("applicationPool")
                ?? (string)_site.Elements("application").FirstOrDefault()?.Attribute("applicationPool");
            // Setting the value rewrites the pool of each existing application, unlike IIS, where
            // the site's applicationDefaults element only supplies a pool to applications that
            // name none.
            set
            {
                foreach (XElement application in _site.Elements("application"))
                {
                    application.SetAttributeValue("applicationPool", value);
                }
            }
        }
    }

    public sealed class BindingCollection : IEnumerable<Binding>
    {
        private readonly XElement _bindings;
        private readonly ServerManager _manager;

        internal BindingCollection(XElement bindings, ServerManager manager)
        {
            _bindings = bindings;
            _manager = manager;
        }

        public IEnumerator<Binding> GetEnumerator() =>
            _bindings.Elements("binding").Select(e => new Binding(e, _manager)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Read b["protocol"] and b["bindingInformation"] ("ip:port:host") through the indexer.</summary>
    public sealed class Binding : ConfigurationElement
    {
        internal Binding(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        /// <summary>IP and port of "ip:port:host" ("*" or empty ip = any address); null when not of that form.</summary>
        public IPEndPoint EndPoint => ParseEndPoint(Text("bindingInformation"));

        internal static IPEndPoint ParseEndPoint(string bindingInformation)
        {
            if (bindingInformation is null)
            {
                return null;
            }
            int hostColon = bindingInformation.LastIndexOf(':');
            if (hostColon < 0)
            {
                return null;
            }
            string ipAndPort = bindingInformation.Substring(0, hostColon);
            int portColon = ipAndPort.LastIndexOf(':');
            if (portColon < 0)
            {
                return null;
            }
            string ip = ipAndPort.Substring(0, portColon);
            if (!int.TryParse(ipAndPort.Substring(portColon + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int port)
                || port < 1 || port > IPEndPoint.MaxPort)
            {
                return null;
            }
            IPAddress address;
            if (ip == "*" || ip.Length == 0)
            {
                address = IPAddress.Any;
            }
            else if (!IPAddress.TryParse(ip.Trim('[', ']'), out address))
            {
                return null;
            }
            return new IPEndPoint(address, port);
        }
    }

    public sealed class ApplicationCollection : IEnumerable<Application>
    {
        private readonly XElement _site;
        private readonly ServerManager _manager;

        internal ApplicationCollection(XElement site, ServerManager manager)
        {
            _site = site;
            _manager = manager;
        }

        /// <summary>The application with that path (e.g. "/"), or null.</summary>
        public Application this[string path] =>
            _site.Elements("application").FirstOrDefault(e => string.Equals((string)e.Attribute("path"), path, StringComparison.OrdinalIgnoreCase)) is XElement e
                ? new Application(e, _manager)
                : null;

        public IEnumerator<Application> GetEnumerator() =>
            _site.Elements("application").Select(e => new Application(e, _manager)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Application : ConfigurationElement
    {
        internal Application(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        public string Path
        {
            get => Text("path");
            set => this["path"] = value;
        }

        public VirtualDirectoryCollection VirtualDirectories => new VirtualDirectoryCollection(Element, Manager);
    }

    public sealed class VirtualDirectoryCollection : IEnumerable<VirtualDirectory>
    {
        private readonly XElement _application;
        private readonly ServerManager _manager;

        internal VirtualDirectoryCollection(XElement application, ServerManager manager)
        {
            _application = application;
            _manager = manager;
        }

        public IEnumerator<VirtualDirectory> GetEnumerator() =>
            _application.Elements("virtualDirectory").Select(e => new VirtualDirectory(e, _manager)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        public string PhysicalPath
        {
            get => Text("physicalPath");
            set => this["physicalPath"] = value;
        }
    }

    public sealed class ApplicationPoolCollection
    {
        private readonly XElement _pools;
        private readonly ServerManager _manager;

        internal ApplicationPoolCollection(XElement pools, ServerManager manager)
        {
            _pools = pools;
            _manager = manager;
        }

        /// <summary>The pool of that name (case-insensitive), or null.</summary>
        public ApplicationPool this[string name] =>
            ServerManager.FindByName(_pools.Elements("add"), name) is XElement e ? new ApplicationPool(e, _manager) : null;

        /// <summary>New pool (state Started, runtime "v4.0", Integrated). Written by CommitChanges.</summary>
        public ApplicationPool Add(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The application pool name must not be empty.", nameof(name));
            }
            if (ServerManager.FindByName(_pools.Elements("add"), name) is not null)
            {
                throw new InvalidOperationException($"Cannot add duplicate collection entry of type 'add' with unique key attribute 'name' set to '{name}'.");
            }
            XElement pool = new XElement("add",
                new XAttribute("name", name),
                new XAttribute("managedRuntimeVersion", "v4.0"),
                new XAttribute("managedPipelineMode", nameof(ManagedPipelineMode.Integrated)),
                new XAttribute("state", nameof(ObjectState.Started)),
                new XAttribute("recycles", "0"));
            _pools.Add(pool);
            return new ApplicationPool(pool, _manager);
        }

        public void Remove(ApplicationPool element)
        {
            if (element is null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (element.Element.Parent == _pools)
            {
                element.Element.Remove();
            }
        }
    }

    public sealed class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement element, ServerManager manager) : base(element, manager)
        {
        }

        public ObjectState State => ParseState(Text("state"));

        /// <summary>"" means No Managed Code.</summary>
        public string ManagedRuntimeVersion
        {
            get => Text("managedRuntimeVersion") ?? string.Empty;
            set => this["managedRuntimeVersion"] = value ?? string.Empty;
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            get => Enum.TryParse(Text("managedPipelineMode"), true, out ManagedPipelineMode mode) ? mode : ManagedPipelineMode.Integrated;
            set => this["managedPipelineMode"] = value.ToString();
        }

        /// <summary>Acts at once (writes the file); the pool must be committed.</summary>
        public ObjectState Start()
        {
            Manager.ChangeRuntime(Element, e => e.SetAttributeValue("state", nameof(ObjectState.Started)));
            return State;
        }

        /// <summary>Acts at once (writes the file); the pool must be committed.</summary>
        public ObjectState Stop()
        {
            Manager.ChangeRuntime(Element, e => e.SetAttributeValue("state", nameof(ObjectState.Stopped)));
            return State;
        }

        /// <summary>
        /// Acts at once: adds one to "recycles" in the file. A pool that is not started cannot be
        /// recycled (InvalidOperationException), as IIS refuses it.
        /// </summary>
        public ObjectState Recycle()
        {
            Manager.ChangeRuntime(Element, e =>
            {
                if (ParseState((string)e.Attribute("state")) != ObjectState.Started)
                {
                    throw new InvalidOperationException($"The application pool '{(string)e.Attribute("name")}' is not started, so it cannot be recycled.");
                }
                int recycles = int.TryParse((string)e.Attribute("recycles"), out int n) ? n : 0;
                e.SetAttributeValue("recycles", (recycles + 1).ToString(CultureInfo.InvariantCulture));
            });
            return State;
        }
    }
}
