/*
 * Walks the WPF visual tree to collect descendants of a type or find the nearest ancestor of one.
 * GetChildrenEnumerable is a lazy iterator that FindAllChild and every FirstChild overload call in
 * LAYER mode. As a result, the first match is whatever comes first in that order, not always the
 * shallowest: a deep match under the first child is found before a shallow one under the second.
 * The parent lookups climb from the element's parent and return the first matching ancestor, or
 * null at the root.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using HandyControl.Tools.Extension;

namespace RenroTec.Utils
{
    static class VisualUtils
    {
        // 查找方法
        public enum FindChildrenMode
        {
             /// <summary>
             /// Only the direct children.
             /// </summary>
             ROOT,
             /// <summary>
             /// Depth first, each child before its own descendants.
             /// </summary>
             BRANCH,
             /// <summary>
             /// Each node's direct children first, then each child's subtree in turn.
             /// </summary>
             LAYER

        };

        /// <summary>
        /// Yields children of type T in the order set by mode; a null visual or an unknown mode
        /// yields nothing, and the tree is read only while the result is enumerated. When isSearchT
        /// is false, a T child is returned but not searched inside. Take root with children A and
        /// B, where A has child A1, B has child B1, and all four are T. BRANCH then yields A, A1,
        /// B, B1, and LAYER yields A, B, A1, B1.
        /// </summary>
        public static IEnumerable<T> GetChildrenEnumerable<T>(DependencyObject visual,
            FindChildrenMode mode, bool isSearchT = true) where T : FrameworkElement
        {
            if (visual == null)
                yield break;

            int _count = VisualTreeHelper.GetChildrenCount(visual);
            switch (mode)
            {
                case FindChildrenMode.ROOT:
                    
                    for (int i = 0; i < _count; i++)
                    {
                        var _child = VisualTreeHelper.GetChild(visual, i);
                        if (_child != null)
                        {
                            var child = _child as T;
                            if (child != null)
                            {
                                yield return child;
                            }
                        }
                    }
                    break;
                case FindChildrenMode.BRANCH:
                    
                    for (int i = 0; i < _count; i++)
                    {
                        var _child = VisualTreeHelper.GetChild(visual, i);
                        if (_child != null)
                        {
                            var child = _child as T;
                            if (child != null)
                            {
                                yield return child;

                                if (!isSearchT)
                                    continue;

                            }
                            // Non-T children are always searched. The recursion keeps the same
                            // mode, so the order stays depth first all the way down.
                            var res = GetChildrenEnumerable<T>(_child, mode, isSearchT);
                            foreach (var item in res)
                            {
                                yield return item;
                            }
                        }
                    }
                    break;
                case FindChildrenMode.LAYER:

                    for (int i = 0; i < _count; i++)
                    {
                        var _child = VisualTreeHelper.GetChild(visual, i);
                        if (_child != null)
                        {
                            var child = _child as T;
                            if (child != null)
                            {
                                yield return child;
                            }
                        }
                    }
                    // Second pass over the same children: each subtree is entered only after all
                    // direct matches at this level have been yielded.
                    for (int i = 0; i < _count; i++)
                    {
                        var _child = VisualTreeHelper.GetChild(visual, i);
                        if (_child != null)
                        {
                            // The empty branch leaves T children unsearched when isSearchT is
                            // false, as BRANCH does.
                            if (!isSearchT && (_child is T))
                            {

                            }
                            else
                            {
                                var res = GetChildrenEnumerable<T>(_child, mode, isSearchT);
                                foreach (var item in res)
                                {
                                    yield return item;
                                }
                            }
                        }
                    }


                    break;
                default:
                    yield break;
            }
        }

        /// <summary>
        /// 按层次遍历所有子节点（默认）
        /// </summary>
        public static IEnumerable<T> GetChildrenEnumerable<T>(DependencyObject visual) where T : FrameworkElement
        {
            return GetChildrenEnumerable<T>(visual,FindChildrenMode.LAYER);
        }


        /// <summary>
        /// Collects the LAYER-order walk into a list; a null visual gives an empty list, not null.
        /// </summary>
        public static List<T> FindAllChild<T>(DependencyObject visual) where T : FrameworkElement
        {
            var res = new List<T>();
            if (visual == null)
                return res;

            var elements = GetChildrenEnumerable<T>(visual);

            res.AddRange(elements);

            return res;
        }

        /// <summary>
        /// 返回第一个类型为 T 的子元素（子元素中的第一个）
        /// </summary>
        public static T FirstChild<T>(DependencyObject visual) where T : FrameworkElement
        {
            if (visual == null)
                return default(T);

            var elements = GetChildrenEnumerable<T>(visual);
            foreach (T item in elements)
            {
                if (item !=null)
                    return item;
            }
            return default(T);
        }
        /// <summary>
        /// Extension form: test is called on each candidate in LAYER order until it returns true,
        /// and that candidate is returned.
        /// </summary>
        public static T FirstChild<T>(this DependencyObject visual, Func<T, bool> test) where T : FrameworkElement
        {
            if (visual == null)
                return default(T);

            var elements = GetChildrenEnumerable<T>(visual);
            foreach (T item in elements)
            {
                if (item != null && test(item))
                    return item;
            }
            return default(T);
        }

        public static T FirstChild<T>(DependencyObject visual, string name) where T : FrameworkElement
        {
            if (visual == null)
                return default(T);

            var elements = GetChildrenEnumerable<T>(visual);
            foreach (T item in elements)
            {
                // The name comparison is exact and case-sensitive.
                if (item != null && item.Name == name)
                    return item;
            }
            return default(T);
        }



        /// <summary>
        /// 查找类型为 T 的父元素（可视树）
        /// </summary>
        public static T GetParent<T>(DependencyObject visual) where T : FrameworkElement
        {
            if (visual == null)
                return default(T);
            // The search starts at the parent, so the element itself is never returned, even if it
            // is a T.
            var parent = VisualTreeHelper.GetParent(visual);

            while (parent != null)
            {
                if (parent is T) { return parent as T; }

                parent = VisualTreeHelper.GetParent(parent);
            }
            return default(T);
        }
        /// <summary>
        /// 查找类型为 T 的父元素（可视树或逻辑树）
        /// </summary>
        public static T GetAnyParent<T>(DependencyObject visual) where T : FrameworkElement
        {
            if (visual == null) return default(T);
            // Each step uses HandyControl's GetVisualOrLogicalParent instead of VisualTreeHelper,
            // so the climb is not limited to visual parents.
            var parent = visual.GetVisualOrLogicalParent();

            while (parent != null)
            {
                if (parent is T) return parent as T;

                parent = parent.GetVisualOrLogicalParent();
            }
            return default(T);
        }

        /// <summary>
        /// 查找类型为 T 且已知名称的父元素
        /// </summary>
        public static T GetParent<T>(Visual visual, string name) where T : FrameworkElement
        {
            if (visual == null)
                return default(T);

            var parent = VisualTreeHelper.GetParent(visual);

            while (parent != null)
            {
                // A T ancestor with a different name does not stop the climb; the nearest ancestor
                // that is both a T and has that name is returned.
                if (parent is T)
                {
                    var parentWithName = parent as T;

                    if (parentWithName.Name == name)
                    {
                        return parentWithName;
                    }
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return default(T);
        }


    }
}
