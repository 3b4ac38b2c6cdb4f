// Stands in for the vendor framework's environment content menu: UIDataController
// (AutomationMachine.UI.Data), AMMenuReader, AMMenuItem and EnvironmentTreeDrafter
// (AutomationMachine.UI.Controls.NavigationMenu).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AutomationMachine.Data;
using AutomationMachine.UI.Common.Properties;
using AutomationMachine.UI.Data;
using Telerik.WinControls.UI;

namespace AutomationMachine.UI.Data
{
    public class UIDataController
    {
        private static readonly UIDataController Instance = new UIDataController();

        public static UIDataController Controller
        {
            get { return Instance; }
        }

        /// <summary>
        /// The environment the menus and wizards work on.
        /// </summary>
        public Guid EnvironmentId { get; set; }
    }
}

namespace AutomationMachine.UI.Controls.NavigationMenu
{
    public class AMMenuItem
    {
        public AMMenuItem()
        {
            Items = new List<AMMenuItem>();
        }

        public string IdentificationKey { get; set; }

        public string ContentType { get; set; }

        public string Title { get; set; }

        public object Tag { get; set; }

        public List<AMMenuItem> Items { get; private set; }
    }

    /// <summary>
    /// Builds the menu of the current environment (UIDataController.Controller.EnvironmentId) from
    /// &lt;share&gt;/&lt;Id&gt;/content.xml: a Content element (Version attribute) holding Package,
    /// Collection and Layer elements with Id, Name and Version attributes.
    /// </summary>
    public class AMMenuReader : IDisposable
    {
        private static readonly string[] RootMenus = { "Dashboard", "Packages", "Collections", "Layers", "Media", "UTL" };

        public AMMenuItem CreateRootMenu()
        {
            var file = EnvironmentDataManager.ContentFile(EnvironmentDataManager.ReadSharePath(), UIDataController.Controller.EnvironmentId);
            var content = File.Exists(file) ? XDocument.Load(file).Root : new XElement("Content");
            var root = new AMMenuItem { IdentificationKey = "RootMenu", ContentType = "Menu", Title = "Root" };
            foreach (var title in RootMenus)
            {
                var menu = new AMMenuItem { IdentificationKey = title + "RootMenu", ContentType = "Menu", Title = title };
                // Packages holds Package elements, and so on; the other roots have no content here.
                foreach (var element in content.Elements(title.TrimEnd('s')))
                {
                    var item = new ContentItem
                    {
                        Id = (Guid)element.Attribute("Id"),
                        Name = (string)element.Attribute("Name"),
                        Version = Version.Parse((string)element.Attribute("Version"))
                    };
                    menu.Items.Add(new AMMenuItem { IdentificationKey = item.Id.ToString(), ContentType = element.Name.LocalName, Title = item.Name, Tag = item });
                }
                root.Items.Add(menu);
            }
            return root;
        }

        public void Dispose()
        {
        }

        private class ContentItem : IAMVersionObject
        {
            public Guid Id { get; set; }

            public string Name { get; set; }

            public Version Version { get; set; }
        }
    }

    public static class EnvironmentTreeDrafter
    {
        /// <summary>
        /// Adds a node per menu item, recursively; root menus are named by their title.
        /// </summary>
        public static void AddNodes(List<AMMenuItem> items, RadTreeView treeView)
        {
            foreach (var item in items)
            {
                treeView.Nodes.Add(CreateNode(item));
            }
        }

        private static RadTreeNode CreateNode(AMMenuItem item)
        {
            var node = new RadTreeNode(item.Title)
            {
                Tag = item,
                Name = item.Tag == null ? item.Title : item.IdentificationKey,
                Image = item.Tag == null ? GlobalResources.MenuImage : GlobalResources.ItemImage
            };
            foreach (var child in item.Items)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }
    }
}
