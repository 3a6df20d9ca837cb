using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EvvaZa.Core
{
    public interface IHierarchyNode : IHasCustomName, INotifyPropertyChanged, IHasIdentifier
    {
        bool IsExpanded { get; set; }
        
        [JsonIgnore]
        ObservableCollection<IHierarchyNode> SubHierarchyNodes { get; set; }

        void OnPropertyChanged([CallerMemberName] string propertyName = null);

        [JsonIgnore]
        public ObservableCollection<IHierarchyNode> GlobalNodeHierarchy => GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy;

        [JsonIgnore]
        public bool HasAnySubHierarchyNodes => SubHierarchyNodes.Any();


        public bool GetParentHierarchyNode(IEnumerable<IHierarchyNode> hierarchyNodes, IHierarchyNode node, out IHierarchyNode parent)
        {
            // Checks direct children first at each level, then recurses depth-first. Parent is the
            // first node whose list holds this node by Contains, so a node listed under two
            // parents reports the first one found.
            parent = hierarchyNodes.FirstOrDefault(hn => hn.SubHierarchyNodes.Contains(node));
            if (parent != null)
            {
                return true;
            }

            foreach (var n in hierarchyNodes)
            {
                if (n.GetParentHierarchyNode(n.SubHierarchyNodes, node, out parent))
                {
                    return true;
                }
            }


            // Parent is left null when nothing is found, because the last failed recursive call
            // assigns it.
            return false;
        }



        public bool IsSortableUnderCurrentParentUp => GetIsSortableUnderCurrentParentUp();
        public bool GetIsSortableUnderCurrentParentUp()
        {
            // A root-level node has no parent node, so the root collection itself acts as its
            // level.
            if (GlobalNodeHierarchy.Contains(this))//if current parent is the global hierarchy
            {
                if (GlobalNodeHierarchy.Count() <= 1)//if there is only this subhierarchynode in the hierarchy
                {
                    return false;
                }
                if (GlobalNodeHierarchy.IndexOf(this) == 0)//if this position is already the first of that level
                {
                    return false;
                }
                return true;
            }


            // A node found neither at the root nor under any parent cannot be moved.
            if (!GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy))//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }
            if (parentHierarchy == null)
            {
                return false;
            }


            if (parentHierarchy.SubHierarchyNodes.Count() <= 1)//if there is only this subhierarchynode in the hierarchy
            {
                return false;
            }
            if (parentHierarchy.SubHierarchyNodes.IndexOf(this) == 0)//if this position is already the first of that level
            {
                return false;
            }


            return true;
        }

        public bool IsSortableUnderCurrentParentDown => GetIsSortableUnderCurrentParentDown();
        public bool GetIsSortableUnderCurrentParentDown()
        {
            if (GlobalNodeHierarchy.Contains(this))//if current parent is the global hierarchy
            {
                if (GlobalNodeHierarchy.Count() <= 1)//if there is only this subhierarchynode in the hierarchy
                {
                    return false;
                }
                if (GlobalNodeHierarchy.IndexOf(this) == (GlobalNodeHierarchy.Count() - 1))//if this position is already the last of that level
                {
                    return false;
                }
                return true;
            }
            

            if (!GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy))//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }
            if (parentHierarchy == null)
            {
                return false;
            }
            

            if (parentHierarchy.SubHierarchyNodes.Count() <= 1)//if there is only this subhierarchynode in the hierarchy
            {
                return false;
            }
            if (parentHierarchy.SubHierarchyNodes.IndexOf(this) == (parentHierarchy.SubHierarchyNodes.Count() - 1))//if this position is already the last of that level
            {
                return false;
            }
            

            return true;
        }






        public bool TryMoveUnderCurrentParentUp()
        {

            if (!GetIsSortableUnderCurrentParentUp())
            {
                return false;
            }

            int CurrentIndex;
            if (GlobalNodeHierarchy.Contains(this))//if current parent is the global hierarchy
            {
                CurrentIndex = GlobalNodeHierarchy.IndexOf(this);
                // ObservableCollection.Move raises change notifications. The check above
                // guarantees CurrentIndex is at least 1, so the target index is never -1.
                GlobalNodeHierarchy.Move(CurrentIndex, (CurrentIndex - 1));
                OnPropertyChangedForAllOnSameLevel();
                return true;
            }


            if (!GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy))//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }
            if (parentHierarchy == null)//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }


            // This is the same collection instance, not a copy. Reassigning it gives
            // implementations a chance to raise a change notification for SubHierarchyNodes.
            var siblingNodes = parentHierarchy.SubHierarchyNodes;
            CurrentIndex = siblingNodes.IndexOf(this);
            siblingNodes.Move(CurrentIndex, (CurrentIndex - 1));
            parentHierarchy.SubHierarchyNodes = siblingNodes;
            // Siblings are notified after the move because their first and last positions, and
            // with them their up and down flags, may have changed.
            OnPropertyChangedForAllOnSameLevel();


            return true;

        }

        public bool TryMoveUnderCurrentParentDown()
        {
            if (!GetIsSortableUnderCurrentParentDown())
            {
                return false;
            }

            int CurrentIndex;
            if (GlobalNodeHierarchy.Contains(this))//if current parent is the global hierarchy
            {
                CurrentIndex = GlobalNodeHierarchy.IndexOf(this);
                // The down check guarantees CurrentIndex + 1 is still inside the list.
                GlobalNodeHierarchy.Move(CurrentIndex, (CurrentIndex + 1));
                OnPropertyChangedForAllOnSameLevel();
                return true;
            }



            if (!GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy))//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }
            if (parentHierarchy == null)//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                return false;
            }


            var siblingNodes = parentHierarchy.SubHierarchyNodes;
            CurrentIndex = siblingNodes.IndexOf(this);
            siblingNodes.Move(CurrentIndex, (CurrentIndex + 1));
            parentHierarchy.SubHierarchyNodes = siblingNodes;
            OnPropertyChangedForAllOnSameLevel();



            return true;
        }


        public bool TryRemoveSubHierarchyNode()
        {

            if (GlobalNodeHierarchy.Contains(this))//if current parent is the global hierarchy
            {
                // After a removal this node no longer has a level, so the remaining siblings are
                // notified directly rather than through OnPropertyChangedForAllOnSameLevel.
                GlobalNodeHierarchy.Remove(this);
                foreach (var hierarchyNode in GlobalNodeHierarchy)
                {
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentUp));
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentDown));
                }
                return true;
            }

            if (GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy))//try to find the current parent, return false because there is no parent, so we are already at the root level
            {
                if (parentHierarchy == null)
                {
                    return false;
                }


                var siblingNodes = parentHierarchy.SubHierarchyNodes;
                siblingNodes.Remove(this);
                parentHierarchy.SubHierarchyNodes = siblingNodes;

                foreach (var hierarchyNode in parentHierarchy.SubHierarchyNodes)
                {
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentUp));
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentDown));
                }


                return true;
            }

            // Returns false when the node is neither at the root nor under any node, so nothing is
            // removed.
            return false;

        }

        
        public void OnPropertyChangedForAllOnSameLevel()
        {
            // A node with no parent falls back to notifying the root level. This includes a node
            // that is not in the tree at all.
            if (GetParentHierarchyNode(GlobalNodeHierarchy, this, out var parentHierarchy) && parentHierarchy != null)
            {
                foreach (var hierarchyNode in parentHierarchy.SubHierarchyNodes)
                {
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentUp));
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentDown));
                }
                return;
            }
            else
            {
                foreach (var hierarchyNode in GlobalNodeHierarchy)
                {
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentUp));
                    hierarchyNode.OnPropertyChanged(nameof(this.IsSortableUnderCurrentParentDown));
                }
                return;
            }
        }




        public bool TryReplaceSubHierarchyNodeByIdentifier(IHierarchyNode newHierarchyNode)
        {
            // Matching needs both the same Identifier and the same runtime type, so nodes of
            // different types with equal identifiers are never swapped. Only direct children are
            // searched, and only the first match is replaced.
            if (SubHierarchyNodes.Any(x => x.Identifier == newHierarchyNode.Identifier && x.GetType() == newHierarchyNode.GetType()))
            {
                var index = SubHierarchyNodes.IndexOf(SubHierarchyNodes.First(x => x.Identifier == newHierarchyNode.Identifier && x.GetType() == newHierarchyNode.GetType()));
                SubHierarchyNodes[index] = newHierarchyNode;
                return true;
            }
            return false;
        }
    }
}
