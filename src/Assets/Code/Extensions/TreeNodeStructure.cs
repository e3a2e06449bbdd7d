/*
 * Holds a generic tree in which every node keeps its data, its parent, its children and a flat
 * index of itself plus all its descendants. AddChild wraps a value in a new node, links it under
 * this node, and registers that node in the index of this node and of every ancestor up to the
 * root. RemoveChild undoes this by taking each entry of the removed subtree out of its former
 * ancestors' indexes. Because of that index, FindTreeNode can search a whole subtree with one
 * linear scan instead of a recursive walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class TreeNodeStructure<T> {
    public T Data;

    public TreeNodeStructure<T> Parent { get; set; }
    public ICollection<TreeNodeStructure<T>> Children { get; set; }
    public bool IsRoot { get { return Parent == null; } }
    public bool IsLeaf { get { return Children.Count == 0; } }

    /// <summary>
    /// Depth is found by walking up the parents on each read, so the root gives 0 and a grandchild
    /// gives 2.
    /// </summary>
    public int Level {
        get {
            if (this.IsRoot)
                return 0;
            return Parent.Level + 1;
        }
    }

    public TreeNodeStructure(T data) {
        this.Data = data;
        this.Children = new LinkedList<TreeNodeStructure<T>>();

        // Every node starts with itself in its index, so FindTreeNode also tests the node it is
        // called on. A LinkedList appends on Add, so the search order is the node itself and then
        // its descendants in the order they were added.
        this.ElementsIndex = new LinkedList<TreeNodeStructure<T>>();
        this.ElementsIndex.Add(this);
    }

    public TreeNodeStructure<T> AddChild(T child) {
        TreeNodeStructure<T> childNode = new TreeNodeStructure<T>(child) { Parent = this };

        this.Children.Add(childNode);

        this.RegisterChildForSearch(childNode);

        return childNode;
    }

    public void RemoveChild(TreeNodeStructure<T> child)
    {
        // The parent is taken from the child, not from this node, so the child must have a parent
        // when this is called.
        TreeNodeStructure<T> parent = child.Parent;
        parent.Children.Remove(child);

        // Each node of the removed subtree is unregistered from the old parent and from every
        // ancestor above it, while the subtree keeps its own index.
        foreach (var node in child.ElementsIndex)
            parent.UnregisterChildForSearch(node);

        child.Parent = null;
    }

    public override string ToString() {
        if (Data != null)
        {
            return Data.ToString();
        }
        else
        {
            return "[data null]";
        }
    }

    /// <summary>
    /// Visits nodes depth-first, parent before children. The root receives default(T) as its
    /// parent, and a leaf receives a null child list rather than an empty one.
    /// </summary>
    public void Traverse(Action<T, T, List<T>, int> action) {
        T _parent = default (T);
        if(!IsRoot)
            _parent = Parent.Data;

        List<T> _children =(IsLeaf)? null : Children.Select(x => x.Data).ToList();

        action(Data,_parent, _children, Level);
        foreach (var child in Children)
            child.Traverse(action);
    }

    public void TraverseDraw(Action<T, List<T>> action) {
        List<T> _children =(IsLeaf)? null : Children.Select(x => x.Data).ToList();

        action(Data, _children);
        foreach (var child in Children)
            child.TraverseDraw(action);
    }

    private ICollection<TreeNodeStructure<T>> ElementsIndex { get; set; }
    private void RegisterChildForSearch(TreeNodeStructure<T> node) {
        ElementsIndex.Add(node);

        if (this.Parent != null)
            this.Parent.RegisterChildForSearch(node);
    }

    private void UnregisterChildForSearch(TreeNodeStructure<T> node) {
        ElementsIndex.Remove(node);

        if (this.Parent != null)
            this.Parent.UnregisterChildForSearch(node);
    }

    public TreeNodeStructure<T> FindTreeNode(Func<TreeNodeStructure<T>, bool> predicate)
    {
        return this.ElementsIndex.FirstOrDefault(predicate);
    }
}
