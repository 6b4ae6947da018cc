/*
 * Connects .NET event handlers to the COM connection point that a container object exposes for one
 * fixed event interface. Each add_ method finds the connection point on first use, wraps the
 * handler in a new _ISKOSQuoteLibEvents_SinkHelper, advises it and keeps the helper and its cookie
 * in a list shared by all nineteen event kinds. Each remove_ method takes the first helper whose
 * delegate for that event equals the handler, drops it from the list and unadvises it. When that
 * helper was the only one left of any kind, it also releases the connection point and nulls the
 * list, so the next add starts over through Init. Every add, remove and cleanup step locks on the
 * instance. The connection point and the list are always set together and cleared together.
 * Dispose and the finalizer unadvise whatever helpers remain and release the connection point.
 */
namespace CydaTo
{
    /// <summary>
    ///_ISKOSQuoteLibEvent 的事件提供者類別。
    /// </summary>
    internal sealed partial class _ISKOSQuoteLibEvents_EventProvider : _ISKOSQuoteLibEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor. Init asks it for the connection point each time the
        /// provider goes from no subscribers to one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one helper per successful add, for all nineteen event kinds, in the order they
        /// were added. It is null while nothing is subscribed, and non-null exactly when
        /// m_ConnectionPoint is non-null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first add and again after the last remove. Every add_ method uses this
        /// null as its signal to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add_ methods, inside their lock, and only while m_ConnectionPoint
        /// is null. At that point any earlier list has already been nulled by a remove_, so
        /// replacing it loses no helper.
        /// </summary>
        private void Init()
        {
            // Filled by FindConnectionPoint through its out parameter and copied to the field only
            // after the lookup returns.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The event interface id asked of the container; the Guid(byte[]) constructor needs
            // exactly 16 bytes.
            System.Guid eventGuid = new System.Guid(new byte[]{
                        0xb3, 0xf1, 0xb2, 0x8d,
                        0xd6, 0x20, 
                        0xc3, 0x4e, 
                        0x96, 0x14, 0xcc, 0x61, 0x54, 0xb6, 0xff, 0x72
                    });
            // FindConnectionPoint is declared void in the ComTypes interface, so a failure HRESULT
            // surfaces as an exception. In that case the two assignments below never run, both
            // fields stay null, and the calling add_ method throws before any Advise.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out connectionPoint);
            // Assigned only after the lookup has returned, so the null check in the add_ methods
            // stays true if the lookup threw.
            this.m_ConnectionPoint = connectionPoint;
            // A new empty list goes with each newly found connection point, so the list only ever
            // holds cookies issued by the connection point now in use.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        ///OnConnect
        ///</summary>
        public void add_OnConnect(_ISKOSQuoteLibEvents_OnConnectEventHandler eventSink)
        {
            // Locking on the instance serializes this method with every other add_ and remove_
            // method and with the finalizer. The null check, Init, Advise and the list update
            // therefore act as one step.
            lock(this)
            {
                // Only the first subscriber of any kind, or the first one after the last remove,
                // triggers the lookup; every later add reuses the stored connection point.
                if (m_ConnectionPoint == null) 
                    Init();
                // A new helper is made for every add, even for a handler that is already
                // subscribed. Adding the same delegate twice gives two advised helpers and two
                // list entries, and each remove_OnConnect call takes away one of them.
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                // Overwritten by Advise through the out parameter; the zero is only the initial
                // value the out argument needs.
                int cookie = 0;
                // Advise registers the helper with the COM source and returns the cookie that
                // Unadvise needs later. If Advise throws, this helper is never stored and the list
                // is unchanged.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // The cookie stays on the helper so that remove_OnConnect and the finalizer can
                // unadvise exactly this connection.
                eventSinkHelper.m_dwCookie = cookie;
                // Only the OnConnect slot is assigned here, and remove_OnConnect finds its helper
                // by this field alone. A null eventSink still advises a helper, but no remove can
                // ever match it because the null test fails first.
                eventSinkHelper.m_OnConnectDelegate = eventSink;
                // Added only after Advise has succeeded, so every entry in the list carries a
                // cookie that was actually issued.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnConnect
        ///</summary>
        public void remove_OnConnect(_ISKOSQuoteLibEvents_OnConnectEventHandler eventSink)
        {
            // Taken for the same reason as in the add_ methods: the count, the search, the list
            // removal and the possible release must not interleave with another subscriber change.
            lock(this)
            {
                // A null list means nothing is subscribed, either because no add has run yet or
                // because the last helper was already removed. Removing a handler in that state
                // does nothing.
                if (this.m_aEventSinkHelpers == null) 
                    return;
                // Counted before the removal and over helpers of every event kind, not only
                // OnConnect. With the list [OnConnect helper, OnNotifyTicks helper] the count is
                // 2, so removing the OnConnect handler keeps the connection point for the tick
                // helper.
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                // A bound fixed before the loop is enough, because the loop ends with break right
                // after the one RemoveAt it can perform.
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    // Every entry is a sink helper because only the add_ methods fill the list, so
                    // this cast always holds.
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Helpers made for other events have null here and are skipped.
                    // Delegate.Equals compares target and method, so a new delegate built from the
                    // same instance method still matches. Only the first match is removed.
                    if ((eventSinkHelper.m_OnConnectDelegate != null) && (eventSinkHelper.m_OnConnectDelegate.Equals(eventSink)))
                    {
                        // The helper leaves the list before it is unadvised.
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // Uses the cookie stored at add time, so the COM source stops calling
                        // exactly this helper and no other connection is touched.
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // A count of 1 taken before the removal means the helper just removed was
                        // the last one of any kind, so the list is now empty.
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            // Drops the runtime's reference to the COM connection point; the
                            // provider keeps no other reference to it.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Cleared together with the list just below, so the invariant that
                            // both are null or both are set still holds, and the next add of any
                            // kind goes back through Init.
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        // Stops after the first match. Because the indexes shifted after RemoveAt,
                        // continuing the loop would skip an entry.
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyTicks
        ///</summary>
        public void add_OnNotifyTicks(_ISKOSQuoteLibEvents_OnNotifyTicksEventHandler eventSink)
        {
            lock(this)
            {
                // Works the same way as in add_OnConnect: one connection point serves all event
                // kinds, so a tick subscription made after an OnConnect one reuses it without
                // another lookup.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the tick slot is filled. remove_OnNotifyTicks matches helpers by this field
                // alone, so it never touches a helper made for another event.
                eventSinkHelper.m_OnNotifyTicksDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyTicks
        ///</summary>
        public void remove_OnNotifyTicks(_ISKOSQuoteLibEvents_OnNotifyTicksEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                // With two different tick handlers added, the list holds [ticks helper, ticks
                // helper] and the count is 2. Removing one leaves the other advised and the
                // connection point held.
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    if ((eventSinkHelper.m_OnNotifyTicksDelegate != null) && (eventSinkHelper.m_OnNotifyTicksDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // The release runs only when this was the sole helper left; after it, a
                        // later add of any kind calls Init again.
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicks
        ///</summary>
        public void add_OnNotifyHistoryTicks(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksEventHandler eventSink)
        {
            lock(this)
            {
                // If an earlier remove_ released the connection point, this check finds it null
                // again and Init looks it up anew with an empty list.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the history-ticks slot is set, so this helper is invisible to every remove_
                // method except remove_OnNotifyHistoryTicks.
                eventSinkHelper.m_OnNotifyHistoryTicksDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicks
        ///</summary>
        public void remove_OnNotifyHistoryTicks(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksEventHandler eventSink)
        {
            lock(this)
            {
                // Null here means no add of any kind has run, or the last helper was removed;
                // nothing to unadvise.
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Compared against the history-ticks slot only. A handler subscribed to
                    // OnNotifyTicks is never found here, even if it is the same delegate.
                    if ((eventSinkHelper.m_OnNotifyHistoryTicksDelegate != null) && (eventSinkHelper.m_OnNotifyHistoryTicksDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest5
        ///</summary>
        public void add_OnNotifyBest5(_ISKOSQuoteLibEvents_OnNotifyBest5EventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                // The cookie comes back through the out argument. A helper whose Advise threw
                // never gets a cookie and is not stored.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyBest5Delegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest5
        ///</summary>
        public void remove_OnNotifyBest5(_ISKOSQuoteLibEvents_OnNotifyBest5EventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Matches helpers by the Best5 slot only; the search walks the mixed list from
                    // the front, so the oldest equal subscription is the one removed.
                    if ((eventSinkHelper.m_OnNotifyBest5Delegate != null) && (eventSinkHelper.m_OnNotifyBest5Delegate.Equals(eventSink)))
                    {
                        // Removing shifts the later entries down by one index; the break below
                        // keeps the loop from reading the shifted list.
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnOverseaProducts
        ///</summary>
        public void add_OnOverseaProducts(_ISKOSQuoteLibEvents_OnOverseaProductsEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                // Stores the cookie the connection point just issued for this helper's connection.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnOverseaProductsDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnOverseaProducts
        ///</summary>
        public void remove_OnOverseaProducts(_ISKOSQuoteLibEvents_OnOverseaProductsEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Helpers added for the other eighteen events have this slot empty, so the
                    // null test rejects them before Equals runs.
                    if ((eventSinkHelper.m_OnOverseaProductsDelegate != null) && (eventSinkHelper.m_OnOverseaProductsDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // Example: helpers [OverseaProducts, KLineData] give a count of 2, so no
                        // release happens; only when the list held just this helper does the
                        // connection point go.
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnKLineData
        ///</summary>
        public void add_OnKLineData(_ISKOSQuoteLibEvents_OnKLineDataEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // Kept on the helper so that both remove_OnKLineData and the finalizer's loop can
                // unadvise this connection later.
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnKLineDataDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnKLineData
        ///</summary>
        public void remove_OnKLineData(_ISKOSQuoteLibEvents_OnKLineDataEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    if ((eventSinkHelper.m_OnKLineDataDelegate != null) && (eventSinkHelper.m_OnKLineDataDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // Count 1 means the list held only this helper before RemoveAt, so the
                        // list is now empty and the connection point can be released.
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyServerTime
        ///</summary>
        public void add_OnNotifyServerTime(_ISKOSQuoteLibEvents_OnNotifyServerTimeEventHandler eventSink)
        {
            lock(this)
            {
                // The shared connection point may have been found already by an add for any other
                // event; in that case no lookup happens.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyServerTimeDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyServerTime
        ///</summary>
        public void remove_OnNotifyServerTime(_ISKOSQuoteLibEvents_OnNotifyServerTimeEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Only the server-time slot is compared; removing a handler that was never
                    // added here leaves the list and the connection point untouched.
                    if ((eventSinkHelper.m_OnNotifyServerTimeDelegate != null) && (eventSinkHelper.m_OnNotifyServerTimeDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyQuote
        ///</summary>
        public void add_OnNotifyQuote(_ISKOSQuoteLibEvents_OnNotifyQuoteEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                // Advise runs under the lock, so no remove_ can release the connection point
                // between the null check above and this call.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyQuoteDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyQuote
        ///</summary>
        public void remove_OnNotifyQuote(_ISKOSQuoteLibEvents_OnNotifyQuoteEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    if ((eventSinkHelper.m_OnNotifyQuoteDelegate != null) && (eventSinkHelper.m_OnNotifyQuoteDelegate.Equals(eventSink)))
                    {
                        // The entry is removed before Unadvise runs, and the index of this match
                        // is the only entry the method removes.
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // Unadvise is given the cookie this helper got from Advise when it was
                        // added.
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnOverseaProductsDetail
        ///</summary>
        public void add_OnOverseaProductsDetail(_ISKOSQuoteLibEvents_OnOverseaProductsDetailEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                // Each add makes its own COM connection, so n subscriptions to this event mean n
                // separate advised helpers.
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnOverseaProductsDetailDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnOverseaProductsDetail
        ///</summary>
        public void remove_OnOverseaProductsDetail(_ISKOSQuoteLibEvents_OnOverseaProductsDetailEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // The first helper whose detail slot equals the handler is taken; later equal
                    // helpers stay advised until their own remove calls.
                    if ((eventSinkHelper.m_OnOverseaProductsDetailDelegate != null) && (eventSinkHelper.m_OnOverseaProductsDetailDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest10
        ///</summary>
        public void add_OnNotifyBest10(_ISKOSQuoteLibEvents_OnNotifyBest10EventHandler eventSink)
        {
            lock(this)
            {
                // The same null test as in every add_ method: the connection point is looked up
                // only when no helper of any kind is subscribed.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyBest10Delegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest10
        ///</summary>
        public void remove_OnNotifyBest10(_ISKOSQuoteLibEvents_OnNotifyBest10EventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    if ((eventSinkHelper.m_OnNotifyBest10Delegate != null) && (eventSinkHelper.m_OnNotifyBest10Delegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        // This check uses the total count of the list, so helpers of other events
                        // keep the connection point alive after the last Best10 handler leaves.
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyTicksNineDigit
        ///</summary>
        public void add_OnNotifyTicksNineDigit(_ISKOSQuoteLibEvents_OnNotifyTicksNineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the nine-digit tick slot is set; the plain tick slot on this helper is not
                // assigned here.
                eventSinkHelper.m_OnNotifyTicksNineDigitDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyTicksNineDigit
        ///</summary>
        public void remove_OnNotifyTicksNineDigit(_ISKOSQuoteLibEvents_OnNotifyTicksNineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Matches on the nine-digit tick slot only; a handler added through
                    // add_OnNotifyTicks is not found here.
                    if ((eventSinkHelper.m_OnNotifyTicksNineDigitDelegate != null) && (eventSinkHelper.m_OnNotifyTicksNineDigitDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicksNineDigit
        ///</summary>
        public void add_OnNotifyHistoryTicksNineDigit(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitEventHandler eventSink)
        {
            lock(this)
            {
                // After a full release by any remove_ method, this is where the connection point
                // is found again for the next subscriber.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyHistoryTicksNineDigitDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicksNineDigit
        ///</summary>
        public void remove_OnNotifyHistoryTicksNineDigit(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    if ((eventSinkHelper.m_OnNotifyHistoryTicksNineDigitDelegate != null) && (eventSinkHelper.m_OnNotifyHistoryTicksNineDigitDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            // Releases the connection point only after the last helper's Unadvise,
                            // so no cookie issued by it is still in use.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest5NineDigit
        ///</summary>
        public void add_OnNotifyBest5NineDigit(_ISKOSQuoteLibEvents_OnNotifyBest5NineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Fills the nine-digit Best5 slot, which remove_OnNotifyBest5NineDigit tests; the
                // plain Best5 slot is separate.
                eventSinkHelper.m_OnNotifyBest5NineDigitDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest5NineDigit
        ///</summary>
        public void remove_OnNotifyBest5NineDigit(_ISKOSQuoteLibEvents_OnNotifyBest5NineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // A helper created by add_OnNotifyBest5 has only the plain Best5 slot set and
                    // is skipped here.
                    if ((eventSinkHelper.m_OnNotifyBest5NineDigitDelegate != null) && (eventSinkHelper.m_OnNotifyBest5NineDigitDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest10NineDigit
        ///</summary>
        public void add_OnNotifyBest10NineDigit(_ISKOSQuoteLibEvents_OnNotifyBest10NineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                // The cookie ties this one helper to its connection; other helpers for the same
                // handler have cookies of their own.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyBest10NineDigitDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest10NineDigit
        ///</summary>
        public void remove_OnNotifyBest10NineDigit(_ISKOSQuoteLibEvents_OnNotifyBest10NineDigitEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Only the nine-digit Best10 slot is compared; a null handler never matches
                    // because of the null test.
                    if ((eventSinkHelper.m_OnNotifyBest10NineDigitDelegate != null) && (eventSinkHelper.m_OnNotifyBest10NineDigitDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyQuoteLONG
        ///</summary>
        public void add_OnNotifyQuoteLONG(_ISKOSQuoteLibEvents_OnNotifyQuoteLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the LONG quote slot is assigned; add_OnNotifyQuote fills a different slot
                // on a different helper.
                eventSinkHelper.m_OnNotifyQuoteLONGDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyQuoteLONG
        ///</summary>
        public void remove_OnNotifyQuoteLONG(_ISKOSQuoteLibEvents_OnNotifyQuoteLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Helpers from add_OnNotifyQuote have this slot empty and are skipped even
                    // when they hold the same delegate.
                    if ((eventSinkHelper.m_OnNotifyQuoteLONGDelegate != null) && (eventSinkHelper.m_OnNotifyQuoteLONGDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyTicksNineDigitLONG
        ///</summary>
        public void add_OnNotifyTicksNineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyTicksNineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                // Reuses the connection point found by an earlier add of any kind; the lookup runs
                // only while it is null.
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyTicksNineDigitLONGDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyTicksNineDigitLONG
        ///</summary>
        public void remove_OnNotifyTicksNineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyTicksNineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Matches on the nine-digit LONG tick slot only; the tick and nine-digit tick
                    // slots belong to other remove_ methods.
                    if ((eventSinkHelper.m_OnNotifyTicksNineDigitLONGDelegate != null) && (eventSinkHelper.m_OnNotifyTicksNineDigitLONGDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicksNineDigitLONG
        ///</summary>
        public void add_OnNotifyHistoryTicksNineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the nine-digit LONG history-ticks slot is set, so only
                // remove_OnNotifyHistoryTicksNineDigitLONG can remove this helper.
                eventSinkHelper.m_OnNotifyHistoryTicksNineDigitLONGDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyHistoryTicksNineDigitLONG
        ///</summary>
        public void remove_OnNotifyHistoryTicksNineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // The oldest helper with an equal delegate in this slot is the one removed,
                    // one per call.
                    if ((eventSinkHelper.m_OnNotifyHistoryTicksNineDigitLONGDelegate != null) && (eventSinkHelper.m_OnNotifyHistoryTicksNineDigitLONGDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest5NineDigitLONG
        ///</summary>
        public void add_OnNotifyBest5NineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyBest5NineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                // Stored on the helper so this connection can be unadvised later by cookie,
                // without asking the COM source.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnNotifyBest5NineDigitLONGDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest5NineDigitLONG
        ///</summary>
        public void remove_OnNotifyBest5NineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyBest5NineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Only the nine-digit LONG Best5 slot is compared; helpers for every other
                    // event are passed over.
                    if ((eventSinkHelper.m_OnNotifyBest5NineDigitLONGDelegate != null) && (eventSinkHelper.m_OnNotifyBest5NineDigitLONGDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        ///OnNotifyBest10NineDigitLONG
        ///</summary>
        public void add_OnNotifyBest10NineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyBest10NineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null) 
                    Init();
                _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = new _ISKOSQuoteLibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The last of the nineteen add_ methods; like the others, it sets only its own
                // slot on its own helper.
                eventSinkHelper.m_OnNotifyBest10NineDigitLONGDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
        }

        /// <summary>
        ///OnNotifyBest10NineDigitLONG
        ///</summary>
        public void remove_OnNotifyBest10NineDigitLONG(_ISKOSQuoteLibEvents_OnNotifyBest10NineDigitLONGEventHandler eventSink)
        {
            lock(this)
            {
                if (this.m_aEventSinkHelpers == null) 
                    return;
                int mySinkHelperCount = this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < mySinkHelperCount; i++)
                {
                    _ISKOSQuoteLibEvents_SinkHelper eventSinkHelper = (_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                    // Matches on the nine-digit LONG Best10 slot only, and stops at the first
                    // equal delegate.
                    if ((eventSinkHelper.m_OnNotifyBest10NineDigitLONGDelegate != null) && (eventSinkHelper.m_OnNotifyBest10NineDigitLONGDelegate.Equals(eventSink)))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                        if (mySinkHelperCount == 1) // Release the connection point as we no longer have sinks.
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Nulling the list here makes later remove_ calls of any kind return
                            // at their null check until an add runs Init again.
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only keeps the container. No COM call happens until the first add_, so a provider that
        /// never gets a subscriber never looks up a connection point.
        /// </summary>
        public _ISKOSQuoteLibEvents_EventProvider(System.Object container)
        {
            // The cast throws InvalidCastException when the object does not implement
            // IConnectionPointContainer. A null container passes the cast, and the first add then
            // fails inside Init with a NullReferenceException.
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Runs the destructor's cleanup at once, then suppresses finalization so that the garbage
        /// collector does not run the same cleanup a second time.
        /// </summary>
        public void Dispose()
        {
            // A C# destructor is the non-public instance Finalize method. GetType() returns this
            // sealed class, so reflection finds the Finalize declared here, not the one on Object.
            this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Has to follow the Invoke above: the cleanup has already run, and this keeps the
            // garbage collector from queuing it again.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unadvises every helper still in the list and releases the connection point. Dispose runs
        /// it at once; otherwise the garbage collector does.
        /// </summary>
        ~_ISKOSQuoteLibEvents_EventProvider()
        {
            // Uses the same lock as add and remove, so cleanup started through Dispose cannot
            // interleave with a subscriber change on another thread.
            lock(this)
            {
                // The try covers the Unadvise loop and the release; an exception from either stops
                // any remaining steps, and the catch below swallows it.
                try
                {
                    // Null means nothing was subscribed or the last remove already released
                    // everything. When it is non-null the list is non-null too, because both are
                    // set and cleared together.
                    if (this.m_ConnectionPoint != null)
                    {
                        // Unadvises each remaining helper by its stored cookie in list order. The
                        // list and both fields are left as they are.
                        for (int i = 0; i < this.m_aEventSinkHelpers.Count; i++)
                            this.m_ConnectionPoint.Unadvise(((_ISKOSQuoteLibEvents_SinkHelper)this.m_aEventSinkHelpers[i]).m_dwCookie);
                        // Releases the runtime's reference to the connection point once, after all
                        // remaining helpers have been unadvised.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception)
                {
                    // A finalizer must not throw; a connection point that is already gone is left.
                }
            }
        }

    }
}
