/*
 * One trie node: a character, its children in insertion order, a link to its parent, its depth
 * from the root and the phrase id from the insert that created it. FindChildNode scans the
 * children linearly and returns the first with that character.
 */
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Daemon.Utility
{
    public class Node
    {
        public char Value { get; set; }

        public List<Node> Children { get; set; }

        public Node Parent { get; set; }

        /// <summary>
        /// The root is depth 0, so a node at depth d stands for the d-th character of its phrase;
        /// Trie.Insert relies on this.
        /// </summary>
        public int Depth { get; set; }

        public string PhraseId { get; set; }

        public Node(char value, int depth, Node parent, string phraseId)
        {
            Value = value;
            Children = new List<Node>();
            Depth = depth;
            Parent = parent;
            PhraseId = phraseId;
        }

        public Node FindChildNode(char c)
        {
            foreach (var child in Children)
            {
                if (child.Value == c)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
