// Stands in for the vendor framework's data types: Environment, EnvironmentType, DtapChain,
// IAMVersionObject (AutomationMachine.Data) and IAMObject (AutomationMachine.Data.Types).
using System;
using System.Collections.Generic;
using AutomationMachine.Data.Types;

namespace AutomationMachine.Data.Types
{
    /// <summary>
    /// Anything the framework identifies by Id and shows by Name.
    /// </summary>
    public interface IAMObject
    {
        Guid Id { get; }

        string Name { get; }
    }
}

namespace AutomationMachine.Data
{
    public enum EnvironmentType
    {
        Development,
        Testing,
        Acceptance,
        Production
    }

    /// <summary>
    /// An object of an environment's content that carries a version (package, collection, layer).
    /// </summary>
    public interface IAMVersionObject : IAMObject
    {
        Version Version { get; }
    }

    /// <summary>
    /// One environment; its files live in the share folder named by its Id. A Version of 0.0 means
    /// the version has not been taken from the files yet.
    /// </summary>
    public class Environment : IAMObject
    {
        public Environment()
        {
            Version = new Version();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Prefix { get; set; }

        public string Description { get; set; }

        public EnvironmentType Type { get; set; }

        public Version Version { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A named DTAP chain; Environments holds the manager's own Environment instances.
    /// </summary>
    public class DtapChain
    {
        public DtapChain()
        {
            Environments = new List<Environment>();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<Environment> Environments { get; private set; }
    }
}
