/*
 * Keeps the revisions in a dictionary sorted by id, so the first and last keys are the lowest and
 * highest ids and the list comes out in id order. Every read and write locks that dictionary, and
 * Updated is raised only after the lock is released, on the thread that made the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RevisionAnalyser.Global;

namespace RevisionAnalyser.Controls
{
    /// <summary>
    /// The analysed revisions of the open project, by id. Updated tells the slider to redraw.
    /// </summary>
    public class RevisionSet
    {
        public event EventHandler Updated;

        /// <summary>
        /// Doubles as the lock object for every member below.
        /// </summary>
        private readonly SortedDictionary<long, Revision> _revisions = new SortedDictionary<long, Revision>();

        public int RevisionCount
        {
            get
            {
                lock (_revisions)
                {
                    return _revisions.Count;
                }
            }
        }

        public long FirstRevision
        {
            get
            {
                // First throws InvalidOperationException when the set is empty, and so does Last
                // below.
                lock (_revisions)
                {
                    return _revisions.Keys.First();
                }
            }
        }

        public long LastRevision
        {
            get
            {
                lock (_revisions)
                {
                    return _revisions.Keys.Last();
                }
            }
        }

        public Revision GetRevision(long id)
        {
            lock (_revisions)
            {
                // Throws KeyNotFoundException for an id that was never added or was deleted.
                return _revisions[id];
            }
        }

        /// <summary>
        /// A copy of the revisions, ordered by id.
        /// </summary>
        public List<Revision> GetRevisionList()
        {
            lock (_revisions)
            {
                return _revisions.Values.ToList();
            }
        }

        /// <summary>
        /// With update false the Updated event waits for a later call to OnUpdated.
        /// </summary>
        public void AddRevision(Revision revision, bool update)
        {
            lock (_revisions)
            {
                // The indexer replaces a revision with the same id rather than throwing, so
                // re-adding one is harmless.
                _revisions[revision.ID] = revision;
            }
            // Callers adding many revisions can pass false and call OnUpdated once at the end, so
            // the slider redraws once.
            if (update)
            {
                OnUpdated();
            }
        }

        public void DeleteRevision(long id, bool update)
        {
            lock (_revisions)
            {
                // Removing an unknown id does nothing.
                _revisions.Remove(id);
            }
            if (update)
            {
                OnUpdated();
            }
        }

        public void ClearRevisions()
        {
            lock (_revisions)
            {
                _revisions.Clear();
            }
            // Unlike add and delete, clearing always raises Updated.
            OnUpdated();
        }

        public void OnUpdated()
        {
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
        }
    }
}
