/*
 * Prefix tree of keywords, each ending in a '$' node that carries its phrase id. Insert reuses the
 * longest existing prefix found by Prefix and appends the rest. Search scans arbitrary text and
 * returns the phrase id of the first keyword it completes, or null.
 */
using System.Linq;

namespace Welrotec.PatchPublisher.Daemon.Utility
{
    public class Trie
    {
        private readonly Node _root;

        public Trie()
        {
            _root = new Node('^', 0, null, null);
        }

        /// <summary>
        /// Returns the deepest node reachable along s, or the root when even the first character
        /// has no child.
        /// </summary>
        public Node Prefix(string s)
        {
            var currentNode = _root;
            var result = currentNode;

            foreach (var c in s)
            {
                currentNode = currentNode.FindChildNode(c);
                if (currentNode == null)
                {
                    break;
                }
                result = currentNode;
            }

            return result;
        }

        /// <summary>
        /// Advances one lowercased input character per match. On a mismatch inside a partial match
        /// it resets to the root without advancing, so that character is retried as a new start.
        /// With keyword "ab", input "aab" matches the first a, fails on the second, restarts there
        /// and completes at b.
        /// </summary>
        public string Search(string words)
        {
            var currentNode = _root;
            int i = 0;
            while (i < words.Length)
            {
                var next = currentNode.Children.FirstOrDefault(x => x.Value == char.ToLower(words[i]));
                if (next != null)
                {
                    currentNode = next;
                    // A phrase ends here
                    var end = next.Children.FirstOrDefault(x => x.Value == '$');
                    if (end != null)
                    {
                        return end.PhraseId;
                    }
                    i++;
                }
                else if (currentNode == _root)
                {
                    i++;
                }
                else
                {
                    currentNode = _root;
                }
            }
            return null;
        }

        /// <summary>
        /// The node Prefix returns at depth d has consumed d characters, so appending resumes at
        /// s[d]. Inserting a string already present adds a second '$' node, and since Search takes
        /// the first, the earlier phrase id wins.
        /// </summary>
        public void Insert(string s, string phraseId)
        {
            var commonPrefix = Prefix(s);
            var current = commonPrefix;

            for (var i = current.Depth; i < s.Length; i++)
            {
                var newNode = new Node(s[i], current.Depth + 1, current, phraseId);
                current.Children.Add(newNode);
                current = newNode;
            }

            current.Children.Add(new Node('$', current.Depth + 1, current, phraseId));
        }
    }
}
