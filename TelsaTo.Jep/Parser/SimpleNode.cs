/*
 * Stores a node's children in an array that grows on demand, indexed by position. The node kinds
 * themselves add only their value and visitor dispatch.
 */
using System;

namespace TelsaTo.Jep.Parser
{
    /// <summary>The children of a node, which every node kind shares.</summary>
    public abstract class SimpleNode : INode
    {
        protected readonly int id;
        private INode[] children = new INode[0];

        protected SimpleNode(int id)
        {
            this.id = id;
        }

        public void JjtOpen()
        {
        }

        public void JjtAddChild(INode node, int i)
        {
            // The array grows to exactly i+1, so adding child 2 to an empty node leaves nulls at 0
            // and 1, and JjtGetNumChildren counts them.
            if (i >= children.Length) Array.Resize(ref children, i + 1);
            children[i] = node;
        }

        public INode JjtGetChild(int i)
        {
            return children[i];
        }

        public int JjtGetNumChildren()
        {
            return children.Length;
        }

        public abstract object JjtAccept(IParserVisitor visitor, object data);
    }
}
