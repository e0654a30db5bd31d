/*
 * Shows a dialog listing the current domain's organizational units as a tree with check boxes, and
 * returns the ones the user ticks. The constructor builds the domain root and its first level of
 * units. Each unit that itself holds units gets a blank placeholder child, so the tree draws an
 * expand marker. Clicking a node that still holds it loads its children through AddChildNode, which
 * finds the entry by the GUID kept in the node's Tag. After OK, the caller reads GetCheckedNodes, which walks only
 * the nodes loaded so far.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace PasswordExpirationNotifierGUI
{
    public class BrowseOU : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btokOU;
        private System.Windows.Forms.Button btcancelOU;
        private System.Windows.Forms.GroupBox gbOU;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseOU));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btokOU = new System.Windows.Forms.Button();
            this.btcancelOU = new System.Windows.Forms.Button();
            this.gbOU = new System.Windows.Forms.GroupBox();
            this.gbOU.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(10, 19);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(203, 202);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // btokOU
            // 
            this.btokOU.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Ok;
            this.btokOU.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btokOU.Location = new System.Drawing.Point(73, 243);
            this.btokOU.Name = "btokOU";
            this.btokOU.Size = new System.Drawing.Size(75, 23);
            this.btokOU.TabIndex = 1;
            this.btokOU.Text = "OK";
            this.btokOU.UseVisualStyleBackColor = true;
            this.btokOU.Click += new System.EventHandler(this.btokOU_Click);
            // 
            // btcancelOU
            // 
            this.btcancelOU.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btcancelOU.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btcancelOU.Location = new System.Drawing.Point(154, 243);
            this.btcancelOU.Name = "btcancelOU";
            this.btcancelOU.Size = new System.Drawing.Size(75, 23);
            this.btcancelOU.TabIndex = 2;
            this.btcancelOU.Text = "Cancel";
            this.btcancelOU.UseVisualStyleBackColor = true;
            this.btcancelOU.Click += new System.EventHandler(this.btcancelOU_Click);
            // 
            // gbOU
            // 
            this.gbOU.Controls.Add(this.treeView1);
            this.gbOU.Location = new System.Drawing.Point(6, 2);
            this.gbOU.Name = "gbOU";
            this.gbOU.Size = new System.Drawing.Size(223, 231);
            this.gbOU.TabIndex = 3;
            this.gbOU.TabStop = false;
            this.gbOU.Text = "Please select OU";
            // 
            // BrowseOU
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 272);
            this.Controls.Add(this.gbOU);
            this.Controls.Add(this.btcancelOU);
            this.Controls.Add(this.btokOU);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseOU";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select an Organizational Unit (OU)";
            this.gbOU.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        public BrowseOU()
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            InitializeComponent();
            // The root node is tagged with the domain entry's GUID string, as every unit node is;
            // its first-level units are loaded here, so a click on it loads nothing more.
            DirectoryEntry de = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry();
            TreeNode rootNode = new TreeNode(de.Name);
            rootNode.Tag = de.Guid.ToString();
            this.treeView1.Nodes.Add(rootNode);
            foreach (DirectoryEntry deChild in de.Children)
            {
                if (deChild.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Check boxes are turned on only once at least one top-level unit is found, so
                    // a domain without such units shows a bare root.
                    treeView1.CheckBoxes = true;
                    bool hasOU = IsContainChild(deChild);
                    TreeNode node = new TreeNode(deChild.Name);
                    node.Tag = deChild.Guid.ToString();
                    // The blank child only makes the node expandable; it carries no Tag and is
                    // removed when the node is clicked.
                    if (hasOU)
                        node.Nodes.Add(" ");
                    rootNode.Nodes.Add(node);
                }
                deChild.Dispose();
            }
            de.Dispose();
            #region Tracer

            Tracer.LogExit();
            #endregion
        }

        #region Is Has Any child Ous
        /// <summary>
        /// Reports whether any direct child of the entry is an organizational unit, comparing only
        /// the schema class name, case-insensitively, after enumerating every child.
        /// </summary>
        public bool IsContainChild(DirectoryEntry entry)
        {
            #region Tracer

            Tracer.LogEntrace(entry.Path);
            #endregion

            bool isContainOU = false;
            foreach (DirectoryEntry deChild in entry.Children)
            {
                if (deChild.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                    isContainOU = true;
                deChild.Dispose();
            }

            #region Tracer

            Tracer.LogExit(isContainOU);
            #endregion

            return isContainOU;
        }
        #endregion

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            // Only a node still holding its blank placeholder loads its children, so later clicks
            // neither append duplicates nor rebuild children and lose their ticks.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
            {
                e.Node.Nodes.Clear();
                AddChildNode(e.Node);
            }
             
            #region Tracer

            Tracer.LogExit();
            #endregion

        }

        #region Add node recursively.
        public void AddChildNode(TreeNode node)
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            // Nodes without a Tag, such as the blank placeholder, get no children; binding by GUID
            // in the LDAP path finds the entry even if it was renamed or moved after the tree was
            // built.
            if (node.Tag != null)
            {
                DirectoryEntry rootentry = new DirectoryEntry("LDAP://<GUID=" + node.Tag.ToString() + ">");
                foreach (DirectoryEntry deChild in rootentry.Children)
                {
                    if (deChild.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        TreeNode childNode = new TreeNode(deChild.Name);
                        childNode.Tag = deChild.Guid.ToString();

                        if (IsContainChild(deChild))
                            childNode.Nodes.Add(" ");
                        node.Nodes.Add(childNode);
                    }
                    deChild.Dispose();
                }
                rootentry.Dispose();
            }
            #region Tracer

            Tracer.LogExit();
            #endregion
        } 
        #endregion

        private void btcancelOU_Click(object sender, EventArgs e)
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            this.FindForm().Close();
            
            #region Tracer

            Tracer.LogExit();
            #endregion

        }

        private void btokOU_Click(object sender, EventArgs e)
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            // Setting DialogResult to OK lets the caller tell this close apart from Cancel, which
            // closes without setting it.
            this.DialogResult = DialogResult.OK;
             
            #region Tracer

            Tracer.LogExit();
            #endregion

                this.FindForm().Close();
        }

        public List<TreeNode> GetCheckedNodes()
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            var checkedNodes = new List<TreeNode>();
            // Only the children of each top-level node are examined, so the domain root itself is
            // never returned even if ticked.
            foreach (TreeNode node in this.treeView1.Nodes)
                checkedNodes.AddRange(this.Getnode(node)); 
            #region Tracer

            Tracer.LogExit(checkedNodes);
            #endregion

            return checkedNodes;
        }

        public List<TreeNode> Getnode(TreeNode node)
        {
            #region Tracer

            Tracer.LogEntrace();
            #endregion

            List<TreeNode> checkedNodes = new List<TreeNode>();

            // A ticked node is returned without looking at its descendants, while an unticked one
            // is searched further; with OU A ticked and its child B ticked, only A is returned,
            // but with A unticked and B ticked, B is returned.
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Checked && child.Tag != null)
                    checkedNodes.Add(child);
                else
                    checkedNodes.AddRange(Getnode(child));
            }
            #region Tracer

            Tracer.LogExit(checkedNodes);
            #endregion

            return checkedNodes;

        }
    }
}
