/*
 * Builds a Windows Forms TreeNode hierarchy from "path@@id" entries: AddItems sorts them, creates
 * or reuses one node per folder level under RootNode, then adds each id as a leaf below its path's
 * node. Each node's Name holds its full key, which lookups search to avoid duplicates.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FennoLin
{
    /// <summary>
    /// Creates a tree structure from a list of string delimited paths.
    /// Each item has the form "path@@id".
    /// </summary>
    /// <example>
    /// var tree = new TreeBuilder();
    /// tree.AddItems(items);
    /// treeView1.Nodes.Add(tree.RootNode);
    /// </example>
    public class TreeBuilder
    {
        public TreeBuilder()
        {
            // The root's Name "\\" matches the parent directory of rooted paths, so AddNode's
            // recursion stops at this node.
            RootNode = new TreeNode("\\") { Name = "\\" };
        }

        public TreeNode RootNode { get; set; }

        public void AddItems(string[] items)
        {
            Array.Sort(items);

            if (string.IsNullOrEmpty(RootNode.Name))
            {
                RootNode.Name = "\\";
            }

            foreach (string item in items)
            {
                // Text after the first "@@" is the id; trailing backslashes are trimmed so
                // "\\a\\b\\" and "\\a\\b" share one node.
                string[] temp = item.Split(new string[] { "@@" }, StringSplitOptions.None);
                string path = temp[0].TrimEnd('\\');
                string id = temp[1];
                TreeNode treeNode = AddNode(RootNode, path);
                // The prefix gives the leaf the key "\\a\\b@@id", distinct from folder keys; the
                // id has no directory part, so the leaf is attached directly under treeNode.
                AddNode(treeNode, path + "@@", id);
            }
        }

        public TreeNode AddNode(TreeNode topNode, string path)
        {
            return AddNode(topNode, null, path);
        }

        public TreeNode AddNode(TreeNode topNode, string pathPrefix, string path)
        {
            pathPrefix = pathPrefix ?? string.Empty;
            TreeNode lastFolder = null;

            if (!string.IsNullOrEmpty(path) && topNode.Name != path)
            {
                string parentDir = Path.GetDirectoryName(path);

                // See if already added
                TreeNode[] treeNodes = topNode.Nodes.Find(pathPrefix + path, true);
                // When nothing is found, the node is built and attached to its parent, creating
                // missing ancestors recursively; e.g. "\\a\\b" recurses to "\\a", then to "\\",
                // which returns the root.
                if (treeNodes == null || treeNodes.Length == 0)
                {
                    string nodeName = Path.GetFileName(path);
                    nodeName = string.IsNullOrEmpty(nodeName) ? "\\" : nodeName;
                    lastFolder = new TreeNode(nodeName) { Name = pathPrefix + path };

                    TreeNode[] parentNode = topNode.Nodes.Find(pathPrefix +parentDir, true);
                    TreeNode folder = null;
                    if (parentNode != null && parentNode.Length > 0)
                    {
                        folder = parentNode[0];
                        folder.Nodes.Add(lastFolder);
                    }
                    else
                    {
                        folder = AddNode(topNode, pathPrefix, parentDir);
                        folder.Nodes.Add(lastFolder);
                    }
                }
                else
                {
                    lastFolder = treeNodes[0];
                }
            }
            else
            {
                // An empty path, or one equal to topNode's Name, resolves to topNode, which ends
                // the recursion.
                lastFolder = topNode;
            }

            return lastFolder;
        }
    }
}
