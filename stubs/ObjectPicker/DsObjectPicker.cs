// Stand-in for the ObjectPicker wrapper of Windows' directory object picker dialog, written from
// the project's callers: a Windows Forms dialog listing directory objects of the asked kinds.
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ObjectPicker
{
    /// <summary>The kinds of directory object a picker offers; they can be combined.</summary>
    [Flags]
    public enum ScopeFilter
    {
        /// <summary>User accounts.</summary>
        User = 1,

        /// <summary>Organizational units.</summary>
        OrganizationUnits = 2,

        /// <summary>Containers.</summary>
        Container = 4,

        /// <summary>Organizational persons: users and contacts.</summary>
        Organizational = 8
    }

    /// <summary>One object chosen in the picker.</summary>
    public class DSObject
    {
        internal DSObject(string name, string adsPath, Guid objectGuid)
        {
            Name = name;
            ADsPath = adsPath;
            ObjectGuid = objectGuid;
        }

        /// <summary>The object's name, e.g. "Carol Chen" or "Sales".</summary>
        public string Name { get; private set; }

        /// <summary>A path that DirectoryEntry binds: "LDAP://" and the distinguished name.</summary>
        public string ADsPath { get; private set; }

        public Guid ObjectGuid { get; private set; }
    }

    /// <summary>
    /// A modal dialog listing the directory objects of the asked kinds under a root, from which
    /// one or (when allowed) several are chosen.
    /// </summary>
    public class DsObjectPicker
    {
        private readonly string rootPath;
        private readonly string filter;
        private readonly bool multiSelect;

        /// <summary>Picks objects of the kinds in filter under rootPath (empty: the current domain).</summary>
        public DsObjectPicker(string rootPath, ScopeFilter filter, bool multiSelect)
            : this(rootPath, GetFilter(filter), multiSelect)
        {
        }

        /// <summary>Picks groups when groups is true, users otherwise, under rootPath.</summary>
        public DsObjectPicker(string rootPath, bool groups, bool multiSelect)
            : this(rootPath, groups ? "(objectClass=group)" : GetFilter(ScopeFilter.User), multiSelect)
        {
        }

        private DsObjectPicker(string rootPath, string filter, bool multiSelect)
        {
            this.rootPath = rootPath;
            this.filter = filter;
            this.multiSelect = multiSelect;
        }

        /// <summary>The chosen objects after OK; null before that and after Cancel.</summary>
        public List<DSObject> SelectedObjects { get; private set; }

        /// <summary>Shows the dialog; OK keeps the highlighted objects in SelectedObjects.</summary>
        public DialogResult ShowDialog()
        {
            SelectedObjects = null;
            List<DSObject> found = Find();
            using (Form dialog = new Form())
            {
                ListView list = new ListView();
                Button ok = new Button();
                Button cancel = new Button();
                dialog.Text = "Select Objects";
                dialog.ClientSize = new Size(520, 360);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ShowInTaskbar = false;

                list.View = View.Details;
                list.FullRowSelect = true;
                list.HideSelection = false;
                list.MultiSelect = multiSelect;
                list.Columns.Add("Name", 180);
                list.Columns.Add("Distinguished name", 310);
                list.SetBounds(8, 8, 504, 308);
                list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                foreach (DSObject item in found)
                    list.Items.Add(new ListViewItem(new[] { item.Name, item.ADsPath.Substring("LDAP://".Length) }) { Tag = item });
                list.DoubleClick += delegate { ok.PerformClick(); };

                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(356, 326, 75, 25);
                ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(437, 326, 75, 25);
                cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

                dialog.Controls.AddRange(new Control[] { list, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    SelectedObjects = list.SelectedItems.Cast<ListViewItem>().Select(i => (DSObject)i.Tag).ToList();
                return result;
            }
        }

        private static string GetFilter(ScopeFilter kinds)
        {
            string filter = string.Empty;
            if ((kinds & ScopeFilter.User) != 0)
                filter += "(&(objectCategory=person)(objectClass=user))";
            if ((kinds & ScopeFilter.OrganizationUnits) != 0)
                filter += "(objectClass=organizationalUnit)";
            if ((kinds & ScopeFilter.Container) != 0)
                filter += "(objectClass=container)";
            if ((kinds & ScopeFilter.Organizational) != 0)
                filter += "(objectClass=organizationalPerson)";
            return "(|" + filter + ")";
        }

        /// <summary>The objects under the root that match the filter, by name.</summary>
        private List<DSObject> Find()
        {
            DirectoryEntry root = string.IsNullOrEmpty(rootPath)
                ? Domain.GetCurrentDomain().GetDirectoryEntry()
                : new DirectoryEntry(rootPath);
            List<DSObject> found = new List<DSObject>();
            using (DirectorySearcher searcher = new DirectorySearcher(root, filter))
            {
                searcher.SearchScope = SearchScope.Subtree;
                foreach (SearchResult result in searcher.FindAll())
                {
                    DirectoryEntry entry = result.GetDirectoryEntry();
                    string name = FirstValue(result, "name") ?? FirstValue(result, "cn") ?? FirstValue(result, "ou") ?? entry.Name;
                    found.Add(new DSObject(name, result.Path, entry.Guid));
                }
            }
            return found.OrderBy(o => o.Name, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        private static string FirstValue(SearchResult result, string property)
        {
            ResultPropertyValueCollection values = result.Properties[property];
            return values != null && values.Count > 0 ? values[0] as string : null;
        }
    }
}
