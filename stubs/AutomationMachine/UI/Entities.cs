// Stands in for the vendor framework's AutomationMachine.UI.Entities: UIDtapChain (the DTAP tree's
// chain item) and Credentials.
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using AutomationMachine.Data;
using AutomationMachine.Data.Types;
using Environment = AutomationMachine.Data.Environment;

namespace AutomationMachine.UI.Entities
{
    /// <summary>
    /// Wraps a DtapChain for the tree. Environments is a BindingList over the chain's own list, so
    /// the tree sees each change and saving the chain saves it.
    /// </summary>
    public class UIDtapChain : IAMObject
    {
        public UIDtapChain() : this(new DtapChain { Id = Guid.NewGuid() })
        {
        }

        public UIDtapChain(DtapChain chain)
        {
            DtapChain = chain;
            Environments = new BindingList<Environment>(chain.Environments);
        }

        public DtapChain DtapChain { get; private set; }

        public Guid Id
        {
            get { return DtapChain.Id; }
            set { DtapChain.Id = value; }
        }

        public string Name
        {
            get { return DtapChain.Name; }
            set { DtapChain.Name = value; }
        }

        public BindingList<Environment> Environments { get; private set; }

        public bool IsNew { get; set; }

        public bool IsAdded { get; set; }

        public bool IsUnassigned { get; set; }

        public bool CanAddEnvironment(Environment environment, bool throwException)
        {
            return CanHold(environment, throwException);
        }

        public bool CanChangeType(Environment environment, bool throwException)
        {
            return CanHold(environment, throwException);
        }

        /// <summary>
        /// A chain holds at most one environment of each type; the unassigned list holds any.
        /// </summary>
        private bool CanHold(Environment environment, bool throwException)
        {
            if (IsUnassigned || !Environments.Any(e => e.Id != environment.Id && e.Type == environment.Type))
            {
                return true;
            }
            if (throwException)
            {
                throw new Exception(string.Format("DTAP chain \"{0}\" already contains an environment of type {1}.", Name, environment.Type));
            }
            return false;
        }
    }

    public static class Credentials
    {
        /// <summary>
        /// True for DomainName\Username.
        /// </summary>
        public static bool ValidateUserName(string userName)
        {
            return Regex.IsMatch(userName ?? "", @"^[^\\/\s]+\\[^\\/\s]+$");
        }
    }
}
