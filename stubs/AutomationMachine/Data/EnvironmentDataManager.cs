// Stands in for the vendor framework's EnvironmentDataManager (environments and DTAP chains on the
// central share, their validation, the licence calls), its licence exceptions and
// DtapSynchronizationBroadcaster.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using AutomationMachine.Licensing.AMLicenseReader.Exceptions;
using Microsoft.Win32;

namespace AutomationMachine.Licensing.AMLicenseReader.Exceptions
{
    public class LicenseExpiringException : Exception
    {
        public LicenseExpiringException(string message) : base(message)
        {
        }
    }

    public class AmLicenseException : Exception
    {
        public AmLicenseException(string message) : base(message)
        {
        }
    }
}

namespace AutomationMachine.Data
{
    /// <summary>
    /// Share layout: environments.xml (environments and chains), configuration.xml (licence text,
    /// media location) and one folder per environment Id holding content.xml and bin/.
    /// Every change is saved at once.
    /// </summary>
    public class EnvironmentDataManager
    {
        private const string KeyPath = "SOFTWARE\\Automation Machine";
        private static readonly object FileLock = new object();

        public EnvironmentDataManager()
        {
            AMFileShare = ReadSharePath();
            Environments = new List<Environment>();
            DtapChains = new List<DtapChain>();
            var file = Path.Combine(AMFileShare, "environments.xml");
            if (!File.Exists(file))
            {
                return;
            }

            var root = XDocument.Load(file).Root;
            foreach (var element in root.Elements("Environment"))
            {
                Environments.Add(new Environment
                {
                    Id = (Guid)element.Attribute("Id"),
                    Name = (string)element.Attribute("Name"),
                    Prefix = (string)element.Attribute("Prefix"),
                    Description = (string)element.Attribute("Description"),
                    Type = (EnvironmentType)Enum.Parse(typeof(EnvironmentType), (string)element.Attribute("Type")),
                    Version = ParseVersion((string)element.Attribute("Version"))
                });
            }

            foreach (var element in root.Elements("DtapChain"))
            {
                var chain = new DtapChain { Id = (Guid)element.Attribute("Id"), Name = (string)element.Attribute("Name") };
                chain.Environments.AddRange(element.Elements("Environment")
                    .Select(e => Environments.FirstOrDefault(env => env.Id == (Guid)e.Attribute("Id")))
                    .Where(env => env != null));
                DtapChains.Add(chain);
            }
        }

        public string AMFileShare { get; private set; }

        public List<Environment> Environments { get; private set; }

        public List<DtapChain> DtapChains { get; private set; }

        public void AddDtapChain(DtapChain chain)
        {
            DtapChains.Add(chain);
            Save();
        }

        public void EditDtapChain(Guid id)
        {
            if (DtapChains.All(c => c.Id != id))
            {
                throw new Exception(string.Format("DTAP chain {0} does not exist.", id));
            }
            Save();
        }

        public void DeleteDtapChain(Guid id)
        {
            DtapChains.RemoveAll(c => c.Id == id);
            Save();
        }

        /// <summary>
        /// Saves the environment, which callers change in place. A Version of 0.0 is first replaced
        /// by the version its files record.
        /// </summary>
        public void EditEnvironment(Guid id)
        {
            var environment = Environments.FirstOrDefault(e => e.Id == id);
            if (environment == null)
            {
                throw new Exception(string.Format("Environment {0} does not exist.", id));
            }

            var contentFile = ContentFile(AMFileShare, id);
            if (environment.Version == new Version() && File.Exists(contentFile))
            {
                environment.Version = ParseVersion((string)XDocument.Load(contentFile).Root.Attribute("Version"));
            }
            Save();
        }

        public void DeleteEnvironment(Guid id)
        {
            Environments.RemoveAll(e => e.Id == id);
            DtapChains.ForEach(c => c.Environments.RemoveAll(e => e.Id == id));
            var folder = Path.Combine(AMFileShare, id.ToString());
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Save();
        }

        /// <summary>
        /// Creates the new environment's folder from the template's and adds it to Environments.
        /// </summary>
        public void CopyEnvironmentFiles(Guid templateId, Environment newEnvironment)
        {
            var source = Path.Combine(AMFileShare, templateId.ToString());
            if (!Directory.Exists(source))
            {
                throw new DirectoryNotFoundException("The files of the template environment were not found in " + source);
            }

            CopyFolder(source, Path.Combine(AMFileShare, newEnvironment.Id.ToString()));
            Environments.Add(newEnvironment);
            Save();
        }

        public void ValidateEnvironment(Environment environment, bool isNew)
        {
            var name = (environment.Name ?? "").Trim();
            var prefix = (environment.Prefix ?? "").Trim();
            if (name.Length == 0)
            {
                throw new Exception("Environment name must not be empty.");
            }
            if (prefix.Length == 0)
            {
                throw new Exception("Environment prefix must not be empty.");
            }
            if (Regex.IsMatch(prefix, @"[^a-zA-Z0-9-_]"))
            {
                throw new Exception(string.Format("Prefix \"{0}\" contains illegal characters; use letters, digits, '-' and '_'.", prefix));
            }

            var others = Environments.Where(e => isNew || e.Id != environment.Id).ToList();
            if (others.Any(e => SameText(e.Name, name)))
            {
                throw new Exception(string.Format("An environment named \"{0}\" already exists.", name));
            }
            if (others.Any(e => SameText(e.Prefix, prefix)))
            {
                throw new Exception(string.Format("The prefix \"{0}\" is already used by another environment.", prefix));
            }
        }

        public void ValidateDTAPChain(DtapChain chain, bool isNew)
        {
            var name = (chain.Name ?? "").Trim();
            if (name.Length == 0)
            {
                throw new Exception("DTAP chain name must not be empty.");
            }
            if (DtapChains.Any(c => (isNew || c.Id != chain.Id) && SameText(c.Name, name)))
            {
                throw new Exception(string.Format("A DTAP chain named \"{0}\" already exists.", name));
            }
        }

        /// <summary>
        /// No licence can be verified here, so none is ever in its grace period.
        /// </summary>
        public void CheckLicenseGracePeriod()
        {
        }

        public void TryGetLicense()
        {
            // In this stub every call throws, whatever licence is stored, so callers always take
            // their no-licence path; the framework's own class returns when it finds a licence it
            // can verify.
            throw new AmLicenseException("No valid licence was found: this installation cannot verify licences.");
        }

        public string ReadLicense()
        {
            return ReadSetting(AMFileShare, "License");
        }

        public void ApplyLicense(string license)
        {
            // In this stub the license argument is ignored and every call throws, so no licence
            // text is ever checked or saved to configuration.xml; the framework's own class
            // accepts a licence it can verify.
            throw new AmLicenseException("The licence was refused: this installation cannot verify licences.");
        }

        internal static string ReadSharePath()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            using (var key = baseKey.OpenSubKey(KeyPath))
            {
                var path = key == null ? null : key.GetValue("AMCentralPath") as string;
                if (string.IsNullOrEmpty(path))
                {
                    throw new Exception("AMCentralPath registry value was not found in HKEY_LOCAL_MACHINE\\" + KeyPath);
                }
                if (!Directory.Exists(path))
                {
                    throw new DirectoryNotFoundException("The central share " + path + " was not found.");
                }
                return path;
            }
        }

        internal static string ContentFile(string share, Guid environmentId)
        {
            return Path.Combine(share, environmentId.ToString(), "content.xml");
        }

        internal static string ReadSetting(string share, string name)
        {
            var file = Path.Combine(share, "configuration.xml");
            return File.Exists(file) ? (string)XDocument.Load(file).Root.Element(name) : null;
        }

        internal static void WriteSetting(string share, string name, string value)
        {
            lock (FileLock)
            {
                var file = Path.Combine(share, "configuration.xml");
                var document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("Configuration"));
                document.Root.SetElementValue(name, value);
                document.Save(file);
            }
        }

        private static Version ParseVersion(string text)
        {
            Version version;
            return Version.TryParse(text, out version) ? version : new Version();
        }

        private static bool SameText(string a, string b)
        {
            return string.Equals((a ?? "").Trim(), b, StringComparison.OrdinalIgnoreCase);
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }

        private void Save()
        {
            lock (FileLock)
            {
                var root = new XElement("Environments",
                    Environments.Select(e => new XElement("Environment",
                        new XAttribute("Id", e.Id),
                        new XAttribute("Name", e.Name ?? ""),
                        new XAttribute("Prefix", e.Prefix ?? ""),
                        new XAttribute("Description", e.Description ?? ""),
                        new XAttribute("Type", e.Type),
                        new XAttribute("Version", e.Version ?? new Version()))),
                    DtapChains.Select(c => new XElement("DtapChain",
                        new XAttribute("Id", c.Id),
                        new XAttribute("Name", c.Name ?? ""),
                        c.Environments.Select(e => new XElement("Environment", new XAttribute("Id", e.Id))))));
                new XDocument(root).Save(Path.Combine(AMFileShare, "environments.xml"));
            }
        }
    }

    /// <summary>
    /// Tells other running consoles of a change; this stand-in only reports it on standard output.
    /// </summary>
    public class DtapSynchronizationBroadcaster
    {
        public Task BroadcastEnvironmentUpdate(Guid environmentId, Guid dtapId)
        {
            Console.WriteLine("DTAP synchronization broadcast: environment {0}, DTAP chain {1}", environmentId, dtapId);
            return Task.FromResult(0);
        }
    }
}
