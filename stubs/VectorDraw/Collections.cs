// Stand-in for the VectorDraw CAD component (namespace VectorDraw.Professional.vdCollections): the ordered
// collections of a document. Adding a figure to entities registers it in its document and gives it a handle.
using System.Collections;
using System.Collections.Generic;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdCollections
{
    public class vdArray<T> : IEnumerable<T>
    {
        internal readonly List<T> m_liItems = new List<T>();

        public int Count { get { return m_liItems.Count; } }
        public T this[int nIndex] { get { return m_liItems[nIndex]; } }

        public virtual void AddItem(T item) { m_liItems.Add(item); }
        public virtual bool RemoveItem(T item) { return m_liItems.Remove(item); }
        public void RemoveAll() { m_liItems.Clear(); }

        public IEnumerator<T> GetEnumerator() { return m_liItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_liItems.GetEnumerator(); }
    }

    /// <summary>Figures in drawing order: the first is drawn first (at the back).</summary>
    public class vdEntities : vdArray<vdFigure>
    {
        public override void AddItem(vdFigure clFigure)
        {
            base.AddItem(clFigure);
            if (clFigure.Document != null) clFigure.Document.Register(clFigure);
        }

        /// <summary>Moves a figure to the back (drawn first) or to the front (drawn last).</summary>
        public void ChangeOrder(vdFigure clFigure, bool bToBack)
        {
            if (!m_liItems.Remove(clFigure)) return;
            if (bToBack) m_liItems.Insert(0, clFigure);
            else m_liItems.Add(clFigure);
        }

        /// <summary>Marks every figure deleted and empties the collection.</summary>
        public void EraseAll()
        {
            foreach (vdFigure clFigure in m_liItems) clFigure.Deleted = true;
            m_liItems.Clear();
        }

        public void Update(bool bAll) { foreach (vdFigure clFigure in m_liItems) clFigure.Update(); }
    }
}
