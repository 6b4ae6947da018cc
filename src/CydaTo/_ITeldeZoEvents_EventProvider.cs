/*
 * Connects .NET event handlers to a COM object's outgoing event interface through one connection
 * point. The constructor only stores the object as an IConnectionPointContainer. The first add on
 * any event calls Init to find the connection point, and every add advises a fresh sink helper and
 * records it, with its cookie and one delegate, in a list shared by all events. Each remove
 * detaches the first sink whose field for its own event equals the handler, and releases the
 * connection point once the list would be empty. Every add, remove and teardown runs under a lock
 * on the instance, and Dispose or the finalizer unadvises whatever sinks remain.
 */
namespace CydaTo
{
    using System.Runtime.InteropServices;
    using System.Collections;


    /// <summary>
    ///ITeldeZoEvents 事件提供者實作
    ///</summary>
    internal sealed partial class _ITeldeZoEvents_EventProvider: CydaTo._ITeldeZoEvents_Event,System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor and kept for the life of the provider. Init queries it each
        /// time the connection point must be found again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink per successful add, across all events, each with its cookie and one
        /// delegate. It is null until the first add and again after the last remove, and its count
        /// decides when the connection point is released.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// One connection point is shared by all events, and every sink is advised on it. It and
        /// m_aEventSinkHelpers are null together or set together: Init sets both and the last
        /// remove clears both.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Finds the connection point for the event interface and starts an empty sink list. It is
        /// called only while m_ConnectionPoint is null, with the caller already holding the lock.
        /// </summary>
        private void Init()
        {
            // The local receives FindConnectionPoint's out value, and the field is set from it
            // only after the call returns. If the lookup throws, m_ConnectionPoint stays null, so
            // the calling add leaves through its finally and the next add on any event runs Init
            // again.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The interface ID of the outgoing event interface, given as the 16 bytes that
            // Guid(byte[]) requires. A different byte makes FindConnectionPoint look for a
            // different interface.
            System.Guid eventGuid = new System.Guid(new byte[] {
                    154,
                    12,
                    179,
                    182,
                    100,
                    202,
                    123,
                    67,
                    180,
                    21,
                    59,
                    208,
                    48,
                    4,
                    165,
                    68});
            // The ComTypes declaration of FindConnectionPoint turns a failing HRESULT into an
            // exception. If the container has no such connection point, the add fails and both
            // fields stay null.
            m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out connectionPoint);
            // Once this field is non-null, every add skips Init and advises on this same object,
            // whatever event it is for.
            m_ConnectionPoint = connectionPoint;
            // The list is created only after the lookup succeeds. So m_ConnectionPoint and
            // m_aEventSinkHelpers go from null to set together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each event has its own add and remove but shares the lock, connection point and sink
        /// list with every other event. A sink carries only the delegate field of the event it was
        /// added for.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnConnectionEventHandler OnConnection
        {
            // value is the handler given to +=. A multicast delegate built as a + b is stored
            // whole in one sink, so a later -= of a alone does not match it, because
            // Delegate.Equals compares the whole invocation list.
            add
            {
                // Add and remove of every event lock this same object, so the sink list and the
                // connection point change under one lock across all events. Any outside code that
                // locks the provider instance shares this lock.
                System.Threading.Monitor.Enter(this);
                // The try starts right after Enter, so the Exit in the finally only runs once the
                // lock is actually held; if Enter itself throws, nothing is released.
                try
                {
                    // The connection point is looked up lazily, on the first add, and again after
                    // the last remove has released it.
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Because Init runs inside the lock, two threads making a first add at the
                        // same moment cannot both look up the connection point; the second one
                        // finds the field already set and skips the lookup.
                        this.Init();
                    }
                    // Every add gets its own sink and its own Advise call, so n handlers across
                    // the events mean n sinks advised on one connection point. Adding the same
                    // handler twice yields two sinks, and it is called twice per callback.
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    // The starting 0 is replaced by the out value of Advise. If Advise throws,
                    // this local is dropped together with the sink that never reached the list.
                    int cookie = 0;
                    // If Advise throws, the sink never reaches the list, so the list is unchanged,
                    // and the finally block still releases the lock.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    // The cookie is kept on the sink because remove needs it for Unadvise. Without
                    // it the sink could not be detached.
                    sinkHelper.m_dwCookie = cookie;
                    // The delegate is attached only after Advise has returned. A null value is
                    // stored as is, and no remove call can match that sink later.
                    sinkHelper.m_OnConnectionDelegate = value;
                    // This list is the only record of which sinks are advised and under which
                    // cookies. A sink left out of it could never be unadvised by remove.
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    // Releasing in finally keeps the lock from staying held when Init, Advise or
                    // the list operation throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
            // An unknown handler is not an error here: the search finds no sink and the list and
            // connection point stay as they were.
            remove
            {
                // Uses the same lock as every add, so a remove cannot interleave with an Advise or
                // with Init.
                System.Threading.Monitor.Enter(this);
                // As in add, the try follows Enter directly, so the Exit in the finally always
                // pairs with a lock that this thread holds.
                try
                {
                    // The list is null before the first add and after the last remove. Removing a
                    // handler then does nothing, and so does removing one that was never added.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // The count is taken once, before any removal, and includes sinks added
                        // for all events, not just OnConnection. The test below uses it to decide
                        // whether anything still listens on the connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        // i indexes the list from 0 upward. Every read stays below helperCount,
                        // which equals the list's real count for the whole search, because the
                        // loop leaves at once after any RemoveAt.
                        int i = 0;
                        // With an empty list nothing is searched. A handler with no matching sink
                        // leaves the list and connection point untouched and raises no error.
                        if ((0 < helperCount))
                        {
                            // A do-while runs its body before its test, so it relies on the 0 <
                            // helperCount check above; without it an empty list would be read at
                            // index 0 and ArrayList would throw ArgumentOutOfRangeException.
                            do
                            {
                                // ArrayList stores entries as object, so each is cast back. The
                                // add accessors here put nothing but sink helpers into the list,
                                // so the cast succeeds for every entry they added.
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // Delegate.Equals matches on target and method, so a new delegate
                                // built from the same instance and method as an earlier one is
                                // still found. Each sink in this class gets only one delegate
                                // field set, so the null test passes over sinks added for other
                                // events. A null value never matches.
                                if (((sinkHelper.m_OnConnectionDelegate != null)
                                            && sinkHelper.m_OnConnectionDelegate.Equals(value)))
                                {
                                    // Only the first matching sink is removed. If the same handler
                                    // was added twice there are two sinks, and one remove call
                                    // leaves the other advised and still called.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    // The cookie returned by Advise names this one sink to the
                                    // connection point, so Unadvise stops callbacks to this sink
                                    // only. Sinks for other handlers keep receiving.
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // helperCount is the count before RemoveAt, and it covers
                                    // sinks of every event. With 3 sinks, removing one leaves 2,
                                    // so the loop breaks and the connection point stays. With
                                    // exactly 1 sink the list is now empty, so execution falls
                                    // through and releases the shared connection point.
                                    if ((1 < helperCount))
                                    {
                                        // Leaving the loop right after RemoveAt matters because
                                        // indexes have shifted and helperCount is now one too
                                        // high.
                                        break;
                                    }
                                    // The sink just removed was the last one of any event, so
                                    // nothing is listening and the connection point is released.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Both fields are cleared together, back to the state the
                                    // constructor leaves. The next add for any event then runs
                                    // Init again and looks up the connection point anew.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    // This break and the one in the branch above are the loop's
                                    // two exits after a match, so each remove call detaches at
                                    // most one sink.
                                    break;
                                }
                                // Reached only when entry i does not match. Example: a sink for
                                // OnNotifyQuote at index 0 and one for this handler at index 1; i
                                // goes from 0 to 1, the match is removed, and the search ends
                                // without reading index 2.
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    // Exit runs on every path, including when Unadvise or ReleaseComObject has
                    // thrown, so no later add or remove on any event is left waiting for the lock.
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are kept in m_OnNotifyQuoteDelegate, one sink per add. Add and remove follow
        /// the same steps as OnConnection.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyQuoteEventHandler OnNotifyQuote
        {
            // A += here creates a sink on which this accessor sets only m_OnNotifyQuoteDelegate;
            // the sink gets its own cookie on the shared connection point.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // If OnConnection already has a handler, the connection point is set and this
                    // first OnNotifyQuote add goes straight to Advise. The lookup happens once for
                    // all events while any sink exists, not once per event.
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // If this Advise throws on the very first add, Init has already set the
                    // connection point and an empty list. Both stay set, the next add skips Init,
                    // and the teardown later releases the connection point with nothing to
                    // unadvise.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyQuoteDelegate = value;
                    // After this Add the shared count is one higher than before the call; remove
                    // reads that count as helperCount when it decides whether to release the
                    // connection point.
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // A null list means no sink of any event is recorded, so a -= on OnNotifyQuote
                    // returns without touching the connection point.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // In this class only the OnNotifyQuote add assigns this field, so
                                // the null test passes over sinks from other events and only
                                // OnNotifyQuote sinks reach Equals.
                                if (((sinkHelper.m_OnNotifyQuoteDelegate != null)
                                            && sinkHelper.m_OnNotifyQuoteDelegate.Equals(value)))
                                {
                                    // RemoveAt shifts every later entry down by one place; nothing
                                    // reads those shifted indexes, because the loop stops after
                                    // this match.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    // The cookie was stored on this very sink by the OnNotifyQuote
                                    // add, so the Unadvise uses the registration made for this
                                    // handler and no other.
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // helperCount still counts sinks of every event. Removing the
                                    // last OnNotifyQuote handler keeps the connection point alive
                                    // while any other event still has a sink.
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Reached only when helperCount was 1, meaning this
                                    // OnNotifyQuote sink was the sole entry in the list.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyHistoryTicksDelegate. Each add advises its own sink,
        /// and each remove unadvises the first sink whose delegate equals the handler.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyHistoryTicksEventHandler OnNotifyHistoryTicks
        {
            // Each += here grows the shared list by one even when other events already have sinks;
            // with 2 sinks from other events, this add brings the count to 3.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // Advise runs while the lock is held, so a -= on another event cannot release
                    // the connection point between the null test above and this call.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyHistoryTicksDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: one sink for OnNotifyTicks and one for OnNotifyHistoryTicks
                        // give helperCount 2. Removing the OnNotifyHistoryTicks one meets 1 < 2
                        // and breaks, and the OnNotifyTicks sink keeps the connection point alive.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // Equals is called on the stored delegate with the handler as its
                                // argument. A stored delegate never equals a null handler, so a -=
                                // with null finds nothing here.
                                if (((sinkHelper.m_OnNotifyHistoryTicksDelegate != null)
                                            && sinkHelper.m_OnNotifyHistoryTicksDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // ReleaseComObject decrements the runtime callable wrapper's
                                    // reference count once, matching the one connection point that
                                    // Init obtained; the count it returns is not used.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyTicksDelegate. This field is separate from the one
        /// OnNotifyTicksLONG uses, so removing a handler here never detaches a sink added for that
        /// event.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyTicksEventHandler OnNotifyTicks
        {
            // Handlers added here are kept apart from OnNotifyTicksLONG's only by the delegate
            // field; both events' sinks are the same helper type and sit in the same list.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // This assignment is what later lets the OnNotifyTicks remove find the sink; a
                    // sink with this field unset is never matched by it.
                    sinkHelper.m_OnNotifyTicksDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // helperCount includes OnNotifyTicksLONG sinks and every other event's
                        // sinks, so removing all OnNotifyTicks handlers leaves the connection
                        // point in place while any of those remain.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyTicksDelegate != null)
                                            && sinkHelper.m_OnNotifyTicksDelegate.Equals(value)))
                                {
                                    // With two sinks for the same handler at indexes 0 and 2, this
                                    // removes index 0; the other one, now at index 1, stays
                                    // advised until another -= with that handler.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // After this call the next += on any event starts from Init
                                    // again, calling FindConnectionPoint on the container stored
                                    // by the constructor.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyBest5Delegate, each in a sink of its own advised on the
        /// shared connection point.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyBest5EventHandler OnNotifyBest5
        {
            // A delegate added here goes into m_OnNotifyBest5Delegate, a field that neither the
            // OnNotifyBest5LONG remove nor the OnNotifyBest5Emerging remove tests.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // Advise registers the sink object itself on the connection point; the cookie
                    // that comes back is the only handle this class keeps for that registration.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyBest5Delegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: helperCount 1, and that single sink belongs to OnNotifyBest5
                        // and equals the handler. It is removed and unadvised, and because 1 < 1
                        // is false, the connection point is released below.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // Only sinks whose OnNotifyBest5 field was set by the add above
                                // get as far as the Equals call.
                                if (((sinkHelper.m_OnNotifyBest5Delegate != null)
                                            && sinkHelper.m_OnNotifyBest5Delegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // As with the other events, the connection point is released
                                    // only when this removal empties the whole list, not just the
                                    // OnNotifyBest5 sinks.
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Both fields are nulled right after this release, so no later
                                    // add can advise on the released connection point; it sees
                                    // null and runs Init first.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyKLineDataDelegate. Adding the same handler twice
        /// advises two sinks, and each remove call detaches only one of them.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyKLineDataEventHandler OnNotifyKLineData
        {
            add
            {
                // The same lock as every other accessor: a += here waits while any add, remove or
                // the teardown holds it.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // The handler is stored as given; one combined from two methods stays a single
                    // delegate in a single sink.
                    sinkHelper.m_OnNotifyKLineDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example with one handler added twice and nothing else: helperCount 2,
                        // index 0 matches and is removed, and 1 < 2 breaks. A second -= then sees
                        // helperCount 1, removes the other sink and releases the connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyKLineDataDelegate != null)
                                            && sinkHelper.m_OnNotifyKLineDataDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // helperCount was 1 here, so the list is empty after RemoveAt
                                    // and no recorded sink still depends on the connection point.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyServerTimeDelegate. Add and remove take the shared lock
        /// and keep the same order of steps as OnConnection.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyServerTimeEventHandler OnNotifyServerTime
        {
            // Its add and remove differ from the other events only in the delegate field they set
            // and test.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // If Advise throws, the exception leaves this accessor after the finally has
                    // released the lock; the caller's += fails and no sink is recorded.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyServerTimeDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Read once before the loop and never updated; the search needs no fresher
                        // value, because it stops at the first match.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // && skips Equals when the field is null, so Equals is never
                                // called on a null delegate.
                                if (((sinkHelper.m_OnNotifyServerTimeDelegate != null)
                                            && sinkHelper.m_OnNotifyServerTimeDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    // Both fields are cleared before the lock is released, so no
                                    // other accessor can see a null connection point beside a
                                    // non-null list, or the reverse.
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMarketTotDelegate. The first add of any event triggers
        /// the connection point lookup.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMarketTotEventHandler OnNotifyMarketTot
        {
            // Whichever += on this or any other event runs while m_ConnectionPoint is null is the
            // one that calls Init.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // In remove, sinks of this event are told apart from the rest only by this
                    // field being set and equal to the handler.
                    sinkHelper.m_OnNotifyMarketTotDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMarketTotDelegate != null)
                                            && sinkHelper.m_OnNotifyMarketTotDelegate.Equals(value)))
                                {
                                    // Example: the list holds two OnNotifyMarketTot sinks for
                                    // handler h; -= h removes index 0, 1 < 2 breaks, and one sink
                                    // for h stays advised.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // This path is one of two places that release the connection
                                    // point; the teardown releases it only if the field is still
                                    // set when it runs.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMarketBuySellDelegate, one advised sink per add call.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMarketBuySellEventHandler OnNotifyMarketBuySell
        {
            add
            {
                // Monitor.Enter on this blocks until no other accessor, and not the finalizer,
                // holds the lock.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyMarketBuySellDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: three sinks for three different events give helperCount 3. A -=
                        // on OnNotifyMarketBuySell that matches at index 2 removes that entry and
                        // breaks, leaving 2 sinks and the connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMarketBuySellDelegate != null)
                                            && sinkHelper.m_OnNotifyMarketBuySellDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Reached only with helperCount at 1; the list is then empty,
                                    // so no cookie issued on this connection point is still
                                    // recorded.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMarketHighLowDelegate. This field is separate from the
        /// one used by OnNotifyMarketHighLowNoWarrant.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMarketHighLowEventHandler OnNotifyMarketHighLow
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Only this field is set, so the OnNotifyMarketHighLowNoWarrant remove, which
                    // tests its own field, never takes this sink.
                    sinkHelper.m_OnNotifyMarketHighLowDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                // Each entry is read by index from the live list, so the RemoveAt
                                // below acts on the same list that the adds append to.
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMarketHighLowDelegate != null)
                                            && sinkHelper.m_OnNotifyMarketHighLowDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // The release happens only after the Unadvise above, so the
                                    // last sink is detached while the connection point is still
                                    // held.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnMarketClearDelegate. Removing a handler that was never added
        /// leaves the list and connection point as they are.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnMarketClearEventHandler OnMarketClear
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnMarketClearDelegate = value;
                    // Add appends at the end, so the list keeps sinks in the order their adds
                    // succeeded, and remove, searching from index 0, always takes the oldest
                    // matching sink.
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // With 0 entries, helperCount is 0 and the search is skipped. The list is
                        // not nulled on that path, so it stays set and empty.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnMarketClearDelegate != null)
                                            && sinkHelper.m_OnMarketClearDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMACDDelegate, separate from the field used by
        /// OnNotifyMACDLONG.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMACDEventHandler OnNotifyMACD
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // If value is null, a sink is still advised and listed. The OnNotifyMACD
                    // remove skips it through its null test, so within this class only the
                    // teardown unadvises such a sink.
                    sinkHelper.m_OnNotifyMACDDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMACDDelegate != null)
                                            && sinkHelper.m_OnNotifyMACDDelegate.Equals(value)))
                                {
                                    // The index removed is the current i, the first match found
                                    // while scanning from 0.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyBoolTunelDelegate, separate from the field used by
        /// OnNotifyBoolTunelLONG.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyBoolTunelEventHandler OnNotifyBoolTunel
        {
            // Handlers here and those of OnNotifyBoolTunelLONG share one lock and one list but are
            // matched on different fields.
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyBoolTunelDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The test is on the list because the list is what the search reads; it and
                    // the connection point become null together at the end of a remove.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyBoolTunelDelegate != null)
                                            && sinkHelper.m_OnNotifyBoolTunelDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    // The lock is given back even when the search found no match and nothing
                    // changed.
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyFutureTradeInfoDelegate, separate from the field used
        /// by OnNotifyFutureTradeInfoLONG.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyFutureTradeInfoEventHandler OnNotifyFutureTradeInfo
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // The call goes to the shared m_ConnectionPoint, not to one per event, since
                    // Init looks up a single interface ID for all of them.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyFutureTradeInfoDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // A sink added by OnNotifyFutureTradeInfoLONG leaves this field
                                // unset here and is passed over.
                                if (((sinkHelper.m_OnNotifyFutureTradeInfoDelegate != null)
                                            && sinkHelper.m_OnNotifyFutureTradeInfoDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyStrikePricesDelegate. Each add advises one sink and
        /// keeps its cookie for the matching remove.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyStrikePricesEventHandler OnNotifyStrikePrices
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    // Keeping the cookie on the sink puts cookie and delegate in one entry, so a
                    // single list entry carries everything a later remove needs.
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyStrikePricesDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: the list holds one OnNotifyStrikePrices sink for h, and -= g
                        // does not equal h. The loop checks index 0, i becomes 1, 1 < 1 ends the
                        // loop, and nothing changes.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyStrikePricesDelegate != null)
                                            && sinkHelper.m_OnNotifyStrikePricesDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Reached only when this OnNotifyStrikePrices sink was the
                                    // last entry of any event.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyStockListDelegate, one sink per add, all on the shared
        /// connection point.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyStockListEventHandler OnNotifyStockList
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // A non-null connection point comes with a non-null list, so once Init has
                    // completed, the Add below never runs on a null list.
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyStockListDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // This count covers every event's sinks, so it is the total number of
                        // registrations on the connection point that this class has recorded.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyStockListDelegate != null)
                                            && sinkHelper.m_OnNotifyStockListDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMarketHighLowNoWarrantDelegate. Its sinks are matched
        /// only on this field, so OnNotifyMarketHighLow handlers are unaffected by removals here.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMarketHighLowNoWarrantEventHandler OnNotifyMarketHighLowNoWarrant
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // After this line the sink is complete: advised, holding its cookie and its
                    // one delegate; the next line makes it findable by remove.
                    sinkHelper.m_OnNotifyMarketHighLowNoWarrantDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMarketHighLowNoWarrantDelegate != null)
                                            && sinkHelper.m_OnNotifyMarketHighLowNoWarrantDelegate.Equals(value)))
                                {
                                    // The entry leaves the list before Unadvise runs, and since
                                    // the lock is held throughout, no other accessor sees the list
                                    // between the two steps.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyCommodityListWithTypeNoDelegate. Add and remove follow
        /// the same steps as OnConnection.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyCommodityListWithTypeNoEventHandler OnNotifyCommodityListWithTypeNo
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyCommodityListWithTypeNoDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Every sink counts here: one OnNotifyCommodityListWithTypeNo sink plus
                        // one OnNotifyStockList sink gives 2, so removing the first keeps the
                        // connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyCommodityListWithTypeNoDelegate != null)
                                            && sinkHelper.m_OnNotifyCommodityListWithTypeNoDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyQuoteLONGDelegate. This field is separate from the one
        /// OnNotifyQuote uses, so each event's handlers are added and removed independently.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyQuoteLONGEventHandler OnNotifyQuoteLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Set in m_OnNotifyQuoteLONGDelegate only, so the OnNotifyQuote remove cannot
                    // detach this sink.
                    sinkHelper.m_OnNotifyQuoteLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // Each sink carries its own fields, so the same handler added here
                                // twice is matched twice, once per remove call.
                                if (((sinkHelper.m_OnNotifyQuoteLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyQuoteLONGDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyHistoryTicksLONGDelegate, separate from the field used
        /// by OnNotifyHistoryTicks.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyHistoryTicksLONGEventHandler OnNotifyHistoryTicksLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // This field is separate from m_OnNotifyHistoryTicksDelegate, so this sink is
                    // found only by the OnNotifyHistoryTicksLONG remove.
                    sinkHelper.m_OnNotifyHistoryTicksLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Example: sinks for OnNotifyHistoryTicks and OnNotifyHistoryTicksLONG
                        // give 2; removing the LONG one breaks at 1 < 2 and the other keeps the
                        // connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyHistoryTicksLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyHistoryTicksLONGDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyTicksLONGDelegate. Each add advises its own sink on the
        /// shared connection point.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyTicksLONGEventHandler OnNotifyTicksLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // The cookie returned here is unique to this sink's registration, even when
                    // another sink on the same connection point holds the same handler.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyTicksLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyTicksLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyTicksLONGDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Released only when helperCount was 1, so the OnNotifyTicks
                                    // sinks and every other event's sinks were already gone.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyBest5LONGDelegate, separate from the fields used by
        /// OnNotifyBest5 and OnNotifyBest5Emerging.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyBest5LONGEventHandler OnNotifyBest5LONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Set only in m_OnNotifyBest5LONGDelegate, so the remove accessors of
                    // OnNotifyBest5 and OnNotifyBest5Emerging pass this sink over.
                    sinkHelper.m_OnNotifyBest5LONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // A handler from another instance of the same class is not equal
                                // here, because Delegate.Equals compares the target object too.
                                if (((sinkHelper.m_OnNotifyBest5LONGDelegate != null)
                                            && sinkHelper.m_OnNotifyBest5LONGDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyMACDLONGDelegate. Remove detaches only the first sink
        /// whose delegate equals the handler.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyMACDLONGEventHandler OnNotifyMACDLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // This sink is matched only by the OnNotifyMACDLONG remove, never by the
                    // OnNotifyMACD remove.
                    sinkHelper.m_OnNotifyMACDLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyMACDLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyMACDLONGDelegate.Equals(value)))
                                {
                                    // When a handler has several sinks, the one removed is the
                                    // oldest, since the list is in add order and the scan starts
                                    // at 0.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyBoolTunelLONGDelegate, one sink per add.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyBoolTunelLONGEventHandler OnNotifyBoolTunelLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // A separate field from m_OnNotifyBoolTunelDelegate, so -= on
                    // OnNotifyBoolTunel never detaches this sink.
                    sinkHelper.m_OnNotifyBoolTunelLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // Taken once; with 4 sinks overall, removing one of them here leaves 3 and
                        // keeps the connection point.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyBoolTunelLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyBoolTunelLONGDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyFutureTradeInfoLONGDelegate. Add and remove take the
        /// shared lock like every other event.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyFutureTradeInfoLONGEventHandler OnNotifyFutureTradeInfoLONG
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    // Advise runs under the lock, after the null test, on whatever connection
                    // point Init or an earlier add left set.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnNotifyFutureTradeInfoLONGDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyFutureTradeInfoLONGDelegate != null)
                                            && sinkHelper.m_OnNotifyFutureTradeInfoLONGDelegate.Equals(value)))
                                {
                                    // From here until the break, the list is one shorter than
                                    // helperCount; nothing reads the list again before the loop
                                    // exits.
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyOddLotSpreadDealDelegate, each in a sink advised on the
        /// shared connection point.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyOddLotSpreadDealEventHandler OnNotifyOddLotSpreadDeal
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Each add keeps its own sink, so the list length equals the number of
                    // successful adds not yet undone by a remove.
                    sinkHelper.m_OnNotifyOddLotSpreadDealDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                // Only sinks added through OnNotifyOddLotSpreadDeal have this
                                // field set, so the scan skips every other event's entries.
                                if (((sinkHelper.m_OnNotifyOddLotSpreadDealDelegate != null)
                                            && sinkHelper.m_OnNotifyOddLotSpreadDealDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnNotifyBest5EmergingDelegate, separate from the fields of the
        /// other Best5 events.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnNotifyBest5EmergingEventHandler OnNotifyBest5Emerging
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // A separate field from those of OnNotifyBest5 and OnNotifyBest5LONG, so each
                    // of the three events detaches only its own sinks.
                    sinkHelper.m_OnNotifyBest5EmergingDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        // helperCount covers the other Best5 events' sinks too, so the connection
                        // point outlives this event's last handler while any of them remain.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnNotifyBest5EmergingDelegate != null)
                                            && sinkHelper.m_OnNotifyBest5EmergingDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers are stored in m_OnKLineCompleteDelegate. This field is separate from
        /// m_OnNotifyKLineDataDelegate, so the two events are subscribed and removed independently.
        /// </summary>
        public event CydaTo._ITeldeZoEvents_OnKLineCompleteEventHandler OnKLineComplete
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = new CydaTo._ITeldeZoEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // This sink is matched only on m_OnKLineCompleteDelegate, so an
                    // OnNotifyKLineData remove never takes it.
                    sinkHelper.m_OnKLineCompleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < helperCount))
                        {
                            do
                            {
                                CydaTo._ITeldeZoEvents_SinkHelper sinkHelper = ((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                                if (((sinkHelper.m_OnKLineCompleteDelegate != null)
                                            && sinkHelper.m_OnKLineCompleteDelegate.Equals(value)))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(i);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // Here too, the connection point is released only when this
                                    // sink was the last one of any event.
                                    if ((1 < helperCount))
                                    {
                                        break;
                                    }
                                    // Both fields become null right after, which returns the
                                    // provider to the state the constructor leaves, with the
                                    // container still stored.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                i++;
                            }
                            while ((i < helperCount));
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Runs the teardown through Finalize. SuppressFinalize then takes the object off the
        /// finalization queue, so the garbage collector does not finalize it again.
        /// </summary>
        public void Dispose()
        {
            // A C# destructor is a protected Finalize override, so a non-public instance lookup by
            // that name on the runtime type finds the method below, and Invoke with no arguments
            // runs the teardown on this instance at once rather than waiting for the garbage
            // collector.
            this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Placed after Invoke, so if the reflective call throws, this line is skipped and the
            // object stays registered for finalization.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The teardown: unadvises every sink still in the list and releases the connection point.
        /// Dispose runs it at once; otherwise the garbage collector does.
        /// </summary>
        ~_ITeldeZoEvents_EventProvider()
        {
            // The teardown takes the same lock as every add and remove, so it cannot run in the
            // middle of an Advise or a search. Enter sits outside the try, so Exit only runs once
            // the lock is held.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null means no connection point is held: none has been found yet, or the last
                // remove released it. When it is set, the list is set too, so Count below can be
                // read.
                if ((this.m_ConnectionPoint != null))
                {
                    // The loop reads the list without removing entries and unadvises every event's
                    // sinks in list order, oldest first. Example: with sinks for OnNotifyQuote and
                    // OnKLineComplete, both cookies go to Unadvise, then the connection point is
                    // released once.
                    for (int i = 0; i < this.m_aEventSinkHelpers.Count; i++)
                    {
                        // Each sink's stored cookie names its own registration, so this call
                        // detaches that sink alone.
                        this.m_ConnectionPoint.Unadvise(((CydaTo._ITeldeZoEvents_SinkHelper)(this.m_aEventSinkHelpers[i])).m_dwCookie);
                    }
                    // The release comes after the whole loop, so each Unadvise runs while this
                    // class still holds the connection point.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (System.Exception)
            {
                // A finalizer must not throw; a connection point that is already gone is left.
            }
            finally
            {
                // The lock is given back even when the catch has swallowed an error from Unadvise
                // or ReleaseComObject.
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The container is only cast and stored, and no connection point is looked up until a
        /// handler is first added. The cast throws InvalidCastException if the object does not
        /// implement IConnectionPointContainer.
        /// </summary>
        public _ITeldeZoEvents_EventProvider(object container)
        {
            // Because the cast happens here, each later Init can call FindConnectionPoint directly
            // without checking the container's type again.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
    }
}
