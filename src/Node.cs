/*
 * Holds one Windows Forms button and links to up to six neighbouring nodes (left, right and four
 * diagonals), so the buttons can be walked as a grid of cells. Each link is a plain settable
 * reference, and setting one link never sets the matching link back on the other node.
 */
using System.Windows.Forms;

namespace TeeGame
{
    public class Node
    {
        private System.Windows.Forms.Button data;
        private Node left;
        private Node right;
        private Node topLeft;
        private Node topRight;
        private Node bottomLeft;
        private Node bottomRight;
            
        public Node() : 
            this(null)
        {}
 
        public Node(System.Windows.Forms.Button data) : 
            this(data, null, null)
        {}
        
        /// <summary>
        /// Only the button and the left and right links are set here. The four diagonal links start
        /// null and must be assigned through their properties afterwards.
        /// </summary>
        public Node(System.Windows.Forms.Button data, Node left, Node right)
        { 
             this.data = data; 
             this.left = left;
             this.right = right; 
        }
        
        public System.Windows.Forms.Button Value
        {
            get { return data; }
            set { data = value; }
        }
        public Node Left
        { 
            get { return left; }
            set { left = value; }
        }
        public Node Right
        {
            get { return right; }
            set { right = value; }
        }
        public Node TopRight
        {
            get { return topRight; }
            set { topRight = value; }
        }
        public Node TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }
        public Node BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }
        public Node BottomLeft
        {
            get { return bottomLeft; }
            set { bottomLeft = value; }
        }
        
    }
}
