/*
 * Lets managed code attach delegates to the events of a COM object that exposes connection points.
 * Each add accessor finds one connection point on the container if it has not done so yet. It then
 * wraps the handler in a new sink helper, advises that helper and stores it with its cookie in a
 * shared list. Each remove accessor finds the first helper holding an equal delegate, unadvises it
 * and drops it from the list; when the last helper goes, the connection point is released and both
 * fields are cleared, so the next add looks it up again. Every accessor and the finalizer lock on
 * the instance, and Dispose runs the finalizer's cleanup directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace CydaTo
{
	/// <summary>
	/// ClassInterfaceType.None keeps COM from generating a class interface, so the provider is
	/// reachable from COM only through the interfaces it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _ISKOrderLibEvents_EventProvider :
	_ISKOrderLibEvents_Event, IDisposable
	{
		#region Private Members
		/// <summary>
		/// The object passed to the constructor; it is only queried for the connection point, in
		/// Init.
		/// </summary>
		private IConnectionPointContainer 	m_ConnectionPointContainer;
		/// <summary>
		/// Null until the first add and null again after the last helper is removed. It is set and
		/// cleared together with m_aEventSinkHelpers, since Init sets both and the remove accessors
		/// null both at once.
		/// </summary>
		private IConnectionPoint 			m_ConnectionPoint;
		/// <summary>
		/// Holds one helper per successful add, in the order added. Each helper carries the cookie
		/// needed to Unadvise it and one delegate.
		/// </summary>
		private ArrayList					m_aEventSinkHelpers;
		#endregion

		#region Constructor
		/// <summary>
		/// Stores the container only; the connection point is not looked up until the first handler
		/// is added.
		/// </summary>
		public _ISKOrderLibEvents_EventProvider(Object container)
		{
			// The cast throws InvalidCastException if container does not implement
			// IConnectionPointContainer, so a provider cannot be created for an object without
			// connection points.
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			// GetMethod with Instance | NonPublic finds the destructor, which C# exposes as the
			// protected Finalize method. Dispose therefore performs the same unadvise and release
			// that garbage collection would.
			this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			// Stops the garbage collector from running the same cleanup a second time after
			// Dispose has done it.
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Unadvises every sink still in the list and releases the connection point. Dispose runs it
		/// at once; otherwise the garbage collector does.
		/// </summary>
		~_ISKOrderLibEvents_EventProvider()
		{
			// Takes the same lock as the add and remove accessors, so this cleanup cannot
			// interleave with a subscription change on another thread.
			lock(this)
			{
				try
				{
					// Null when no handler was ever added or the last one has already been
					// removed; then nothing is advised and there is nothing to release.
					if (null != m_ConnectionPoint)
					{
						// Unadvises by each stored cookie before the single release. For example,
						// three listed helpers give three Unadvise calls and then one
						// ReleaseComObject.
						for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
							m_ConnectionPoint.Unadvise(((_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i]).m_dwCookie);
						// Drops the runtime callable wrapper's reference to the connection point;
						// the list itself is left as it is.
						Marshal.ReleaseComObject(m_ConnectionPoint);
					}
				}
				catch (Exception)
				{
					// A finalizer must not throw; a connection point that is already gone is left.
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Called only from an add accessor, under the lock, when m_ConnectionPoint is null. It
		/// finds the connection point and starts an empty helper list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			// The interface identifier passed to FindConnectionPoint; it selects the outgoing
			// interface whose events the sink helpers receive.
			Guid guid = new Guid(new byte[] { 0x3d, 0x12, 0x81, 0x4e, 0xc, 0x98, 0x9e, 0x41, 0x88, 0x9c, 0x18, 0x4e, 0xd1, 0x7d, 0xc4, 0xd6 });

			// A failure is raised as an exception before either field is assigned.
			// m_ConnectionPoint therefore stays null and the next add retries the lookup.
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			// Creating a new list here discards nothing, because Init runs only when the
			// connection point is null, and the list is null then too.
			m_aEventSinkHelpers = new ArrayList();
		}
		
		#region _ISKOrderLibEvents_Event Member
		
		/// <summary>
		/// Each call advises a separate sink helper. Adding the same delegate twice therefore
		/// creates two helpers with two cookies, and both stay advised until each is removed.
		/// </summary>
		public 
		void add_OnAccount(_ISKOrderLibEvents_OnAccountEventHandler d)
		{
			lock(this)
			{
		        // The first add after construction, or after the list was emptied, looks up the
		        // connection point again.
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        // Advise hands the helper to the COM object and returns the cookie that identifies
		        // this one subscription. If Advise throws, the helper never enters the list.
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnAccountDelegate = d;
		        // The helper is listed only after Advise succeeded, so every entry carries a
		        // cookie returned by Advise for later Unadvise calls.
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Removes at most one registration: the first helper whose delegate equals d. Removing a
		/// delegate that was never added, or removing when no handler is registered, changes
		/// nothing.
		/// </summary>
		public 
		void remove_OnAccount(_ISKOrderLibEvents_OnAccountEventHandler d)
		{
			lock(this)
			{
				// The list is null before the first add and after the last removal; a remove call
				// at those times does nothing.
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            // count is read once, before the loop. The loop stops right after the single
		            // RemoveAt, so the later indices shifting left never affects it.
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                // Delegate.Equals compares target and method, so a new delegate built from
		                // the same instance method matches the one that was added. The null test
		                // skips helpers with no delegate in this field and keeps Equals from being
		                // called on null.
		                if (null != SinkHelper.m_OnAccountDelegate && SinkHelper.m_OnAccountDelegate.Equals(d))
		                {
		                    // The helper leaves the list before Unadvise is called. If Unadvise
		                    // throws, the entry is already gone and the exception leaves the
		                    // accessor.
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    // count is the size before removal, so 1 means the list is now empty.
		                    // With helpers for OnAccount and OnAsyncOrder, count is 2 and the
		                    // connection point stays; a later removal of the remaining one sees
		                    // count 1 and releases it.
		                    if (1 == count)
		                    {
		                        // Releasing and nulling both fields returns the provider to its
		                        // initial state, so a later add runs Init again.
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Follows the same steps as add_OnAccount but stores d in the helper's OnAsyncOrder field.
		/// Handlers for different events share one connection point and one list.
		/// </summary>
		public 
		void add_OnAsyncOrder(_ISKOrderLibEvents_OnAsyncOrderEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnAsyncOrderDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Only helpers with a non-null OnAsyncOrder field are candidates, so helpers added through
		/// the other accessors are skipped.
		/// </summary>
		public 
		void remove_OnAsyncOrder(_ISKOrderLibEvents_OnAsyncOrderEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnAsyncOrderDelegate && SinkHelper.m_OnAsyncOrderDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Each subscription grows the list by one. After handlers are added to three different
		/// events, the list holds three helpers and the container has three advised sinks on one
		/// connection point.
		/// </summary>
		public 
		void add_OnRealBalanceReport(_ISKOrderLibEvents_OnRealBalanceReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnRealBalanceReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// If the same handler was added twice, the first call removes the earlier helper and the
		/// second call the later one, because the scan always starts at index 0.
		/// </summary>
		public 
		void remove_OnRealBalanceReport(_ISKOrderLibEvents_OnRealBalanceReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnRealBalanceReportDelegate && SinkHelper.m_OnRealBalanceReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The lock covers the null check, Init and Advise together, so two threads adding first
		/// handlers at the same moment cannot both run Init.
		/// </summary>
		public 
		void add_OnOpenInterest(_ISKOrderLibEvents_OnOpenInterestEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOpenInterestDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Runs under the same lock as the adds, so the list cannot change between reading count
		/// and removing the matched entry.
		/// </summary>
		public 
		void remove_OnOpenInterest(_ISKOrderLibEvents_OnOpenInterestEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOpenInterestDelegate && SinkHelper.m_OnOpenInterestDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The helper is created fresh for each call and is never shared between events. Its cookie
		/// is its only link back to the connection point.
		/// </summary>
		public 
		void add_OnOverseaFutureOpenInterest(_ISKOrderLibEvents_OnOverseaFutureOpenInterestEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaFutureOpenInterestDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// A handler that was never added leaves the loop without a match, so neither the list nor
		/// the connection point changes.
		/// </summary>
		public 
		void remove_OnOverseaFutureOpenInterest(_ISKOrderLibEvents_OnOverseaFutureOpenInterestEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaFutureOpenInterestDelegate && SinkHelper.m_OnOverseaFutureOpenInterestDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// If m_ConnectionPoint is already set, Init is skipped and the existing list keeps its
		/// helpers.
		/// </summary>
		public 
		void add_OnStopLossReport(_ISKOrderLibEvents_OnStopLossReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnStopLossReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Example: for the list [A, B, C] with B holding this handler, i reaches 1 and B is
		/// removed and unadvised. count was 3, so the connection point stays and the list becomes
		/// [A, C].
		/// </summary>
		public 
		void remove_OnStopLossReport(_ISKOrderLibEvents_OnStopLossReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnStopLossReportDelegate && SinkHelper.m_OnStopLossReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// A null d is stored as it is; the helper is still advised and listed. No remove call can
		/// match it, because the remove accessors skip null fields.
		/// </summary>
		public 
		void add_OnOverseaFuture(_ISKOrderLibEvents_OnOverseaFutureEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaFutureDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Passing null as d never matches, because Equals(null) is false for any stored delegate.
		/// </summary>
		public 
		void remove_OnOverseaFuture(_ISKOrderLibEvents_OnOverseaFutureEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaFutureDelegate && SinkHelper.m_OnOverseaFutureDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The helper is advised before it is stored, so the order of entries in the list follows
		/// the order of successful Advise calls.
		/// </summary>
		public 
		void add_OnOverseaOption(_ISKOrderLibEvents_OnOverseaOptionEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaOptionDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Once this removal empties the list, the next add of any event, not only OnOverseaOption,
		/// reconnects through Init.
		/// </summary>
		public 
		void remove_OnOverseaOption(_ISKOrderLibEvents_OnOverseaOptionEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaOptionDelegate && SinkHelper.m_OnOverseaOptionDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Init runs at most once each time the list goes from empty to non-empty; adding handlers
		/// while the list is non-empty only appends.
		/// </summary>
		public 
		void add_OnFutureRights(_ISKOrderLibEvents_OnFutureRightsEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnFutureRightsDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// The break after one match means the loop's upper bound, fixed from the starting count,
		/// is never used after the list shrinks.
		/// </summary>
		public 
		void remove_OnFutureRights(_ISKOrderLibEvents_OnFutureRightsEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnFutureRightsDelegate && SinkHelper.m_OnFutureRightsDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// An exception from Init or Advise leaves the list as it was before the call. A connection
		/// point already found by Init stays set for the next add.
		/// </summary>
		public 
		void add_OnOrderIPData(_ISKOrderLibEvents_OnOrderIPDataEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOrderIPDataDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Unadvise uses the cookie stored when the handler was added, so only this helper's
		/// subscription ends; other helpers on the same connection point stay advised.
		/// </summary>
		public 
		void remove_OnOrderIPData(_ISKOrderLibEvents_OnOrderIPDataEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOrderIPDataDelegate && SinkHelper.m_OnOrderIPDataDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Has the same shape as the other add accessors. Only the helper field assigned differs,
		/// and that field is what the matching remove accessor searches.
		/// </summary>
		public 
		void add_OnRequestProfitReport(_ISKOrderLibEvents_OnRequestProfitReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnRequestProfitReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// When count is 1, Marshal.ReleaseComObject decrements the wrapper's reference count, and
		/// the provider then drops its own reference by nulling the field.
		/// </summary>
		public 
		void remove_OnRequestProfitReport(_ISKOrderLibEvents_OnRequestProfitReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnRequestProfitReportDelegate && SinkHelper.m_OnRequestProfitReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Handlers are not deduplicated. Two adds of one delegate give entries at two indices,
		/// each with its own cookie.
		/// </summary>
		public 
		void add_OnOverSeaFutureRight(_ISKOrderLibEvents_OnOverSeaFutureRightEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverSeaFutureRightDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Example: for the list [X] where X holds this handler, count is 1. After RemoveAt and
		/// Unadvise the connection point is released and both fields become null.
		/// </summary>
		public 
		void remove_OnOverSeaFutureRight(_ISKOrderLibEvents_OnOverSeaFutureRightEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverSeaFutureRightDelegate && SinkHelper.m_OnOverSeaFutureRightDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// No return value reports success; a failed subscription shows up only as an exception
		/// from Init or Advise.
		/// </summary>
		public 
		void add_OnMarginPurchaseAmountLimit(_ISKOrderLibEvents_OnMarginPurchaseAmountLimitEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnMarginPurchaseAmountLimitDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Only this event's field is compared, so removing a handler here never unadvises a helper
		/// registered through another add accessor.
		/// </summary>
		public 
		void remove_OnMarginPurchaseAmountLimit(_ISKOrderLibEvents_OnMarginPurchaseAmountLimitEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnMarginPurchaseAmountLimitDelegate && SinkHelper.m_OnMarginPurchaseAmountLimitDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The list keeps a reference to each helper, so every advised helper stays reachable from
		/// the provider until it is removed.
		/// </summary>
		public 
		void add_OnBalanceQuery(_ISKOrderLibEvents_OnBalanceQueryEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnBalanceQueryDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// After the last handler of any event is removed here, m_aEventSinkHelpers becomes null
		/// and later remove calls return at the null check.
		/// </summary>
		public 
		void remove_OnBalanceQuery(_ISKOrderLibEvents_OnBalanceQueryEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnBalanceQueryDelegate && SinkHelper.m_OnBalanceQueryDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The stored delegate is the one that remove_OnTSSmartStrategyReport later compares, so
		/// callers must pass an equal delegate to unsubscribe.
		/// </summary>
		public 
		void add_OnTSSmartStrategyReport(_ISKOrderLibEvents_OnTSSmartStrategyReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnTSSmartStrategyReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Example: for the list [A, B] where only B holds an OnTSSmartStrategyReport delegate, A's
		/// field is null and is skipped. B matches at i = 1, and count 2 keeps the connection
		/// point.
		/// </summary>
		public 
		void remove_OnTSSmartStrategyReport(_ISKOrderLibEvents_OnTSSmartStrategyReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnTSSmartStrategyReportDelegate && SinkHelper.m_OnTSSmartStrategyReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// m_dwCookie and the delegate are set after Advise, so the helper carries both before it
		/// enters the list that the finalizer and the remove accessors read.
		/// </summary>
		public 
		void add_OnAsyncOrderOLID(_ISKOrderLibEvents_OnAsyncOrderOLIDEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnAsyncOrderOLIDDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// The matched helper is still held in the local variable after RemoveAt, so removing it
		/// from the list does not lose the cookie needed for Unadvise.
		/// </summary>
		public 
		void remove_OnAsyncOrderOLID(_ISKOrderLibEvents_OnAsyncOrderOLIDEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnAsyncOrderOLIDDelegate && SinkHelper.m_OnAsyncOrderOLIDDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Every listed helper was advised on the current m_ConnectionPoint. The list is recreated
		/// whenever the connection point is looked up again, so no cookie from an earlier
		/// connection point remains.
		/// </summary>
		public 
		void add_OnProfitLossGWReport(_ISKOrderLibEvents_OnProfitLossGWReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnProfitLossGWReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Uses the same search as the other remove accessors: the first equal delegate, one
		/// removal, and a release only when the list held exactly one helper.
		/// </summary>
		public 
		void remove_OnProfitLossGWReport(_ISKOrderLibEvents_OnProfitLossGWReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnProfitLossGWReportDelegate && SinkHelper.m_OnProfitLossGWReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// If another event already caused the connection point to be found, this handler reuses it
		/// without another FindConnectionPoint call.
		/// </summary>
		public 
		void add_OnOFOpenInterestGWReport(_ISKOrderLibEvents_OnOFOpenInterestGWReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOFOpenInterestGWReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Because count is the size before removal, a list holding two helpers with this same
		/// delegate keeps the connection point after the first removal and releases it after the
		/// second.
		/// </summary>
		public 
		void remove_OnOFOpenInterestGWReport(_ISKOrderLibEvents_OnOFOpenInterestGWReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOFOpenInterestGWReportDelegate && SinkHelper.m_OnOFOpenInterestGWReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Each helper added here counts toward the list size that every remove accessor uses to
		/// decide when to release the connection point.
		/// </summary>
		public 
		void add_OnTelnetTest(_ISKOrderLibEvents_OnTelnetTestEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnTelnetTestDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Two remove calls for one add remove once; the second call finds no match and changes
		/// nothing.
		/// </summary>
		public 
		void remove_OnTelnetTest(_ISKOrderLibEvents_OnTelnetTestEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnTelnetTestDelegate && SinkHelper.m_OnTelnetTestDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Holding the lock across Advise makes a concurrent remove on another thread wait until
		/// this helper is in the list.
		/// </summary>
		public 
		void add_OnPasswordUpdateToken(_ISKOrderLibEvents_OnPasswordUpdateTokenEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnPasswordUpdateTokenDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// An entry whose OnPasswordUpdateToken field is null, such as one added for another event,
		/// is passed over before Equals is reached.
		/// </summary>
		public 
		void remove_OnPasswordUpdateToken(_ISKOrderLibEvents_OnPasswordUpdateTokenEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnPasswordUpdateTokenDelegate && SinkHelper.m_OnPasswordUpdateTokenDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Three adds to this event followed by three matching removes bring the provider back to
		/// no connection point; after only two removes, one helper remains advised.
		/// </summary>
		public 
		void add_OnAsyncOrderGW(_ISKOrderLibEvents_OnAsyncOrderGWEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnAsyncOrderGWDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// The comparison is storedDelegate.Equals(d), so a multicast delegate matches only another
		/// delegate with an equal invocation list.
		/// </summary>
		public 
		void remove_OnAsyncOrderGW(_ISKOrderLibEvents_OnAsyncOrderGWEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnAsyncOrderGWDelegate && SinkHelper.m_OnAsyncOrderGWDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The check for whether setup is needed uses the connection point rather than the list;
		/// the two are null or non-null together.
		/// </summary>
		public 
		void add_OnProxyStatus(_ISKOrderLibEvents_OnProxyStatusEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnProxyStatusDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Nothing is unadvised unless a match is found, so a remove with no match leaves every
		/// cookie advised.
		/// </summary>
		public 
		void remove_OnProxyStatus(_ISKOrderLibEvents_OnProxyStatusEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnProxyStatusDelegate && SinkHelper.m_OnProxyStatusDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Each call allocates one helper and one list slot; no limit applies to how many handlers
		/// may be added.
		/// </summary>
		public 
		void add_OnProxyOrder(_ISKOrderLibEvents_OnProxyOrderEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnProxyOrderDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Example: with handlers P then Q added to this event, removing Q checks index 0 (P, not
		/// equal) and then index 1 (Q, equal). That leaves [P] with the connection point in place.
		/// </summary>
		public 
		void remove_OnProxyOrder(_ISKOrderLibEvents_OnProxyOrderEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnProxyOrderDelegate && SinkHelper.m_OnProxyOrderDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Helpers sit in the list in the order they were added; that order only decides which of
		/// two equal delegates a remove finds first.
		/// </summary>
		public 
		void add_OnOFSmartStrategyReport(_ISKOrderLibEvents_OnOFSmartStrategyReportEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOFSmartStrategyReportDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// On the last removal the list is set to null rather than emptied. That null is what the
		/// remove accessors' null check uses to recognise a provider with no subscriptions.
		/// </summary>
		public 
		void remove_OnOFSmartStrategyReport(_ISKOrderLibEvents_OnOFSmartStrategyReportEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOFSmartStrategyReportDelegate && SinkHelper.m_OnOFSmartStrategyReportDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Init may run here even if earlier events had handlers, as long as all of them were
		/// removed first.
		/// </summary>
		public 
		void add_OnOpenInterestGWStatus(_ISKOrderLibEvents_OnOpenInterestGWStatusEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOpenInterestGWStatusDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Removal and release happen under the lock. An add on another thread therefore sees
		/// either the connection point with this helper already gone, or no connection point at
		/// all.
		/// </summary>
		public 
		void remove_OnOpenInterestGWStatus(_ISKOrderLibEvents_OnOpenInterestGWStatusEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOpenInterestGWStatusDelegate && SinkHelper.m_OnOpenInterestGWStatusDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The delegate is kept only in the helper; the provider holds no separate list of handlers
		/// for each event.
		/// </summary>
		public 
		void add_OnOverseaFutureOpenInterestGWStatus(_ISKOrderLibEvents_OnOverseaFutureOpenInterestGWStatusEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaFutureOpenInterestGWStatusDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Exceptions from Unadvise or ReleaseComObject leave this accessor; nothing here catches
		/// them, unlike in the finalizer.
		/// </summary>
		public 
		void remove_OnOverseaFutureOpenInterestGWStatus(_ISKOrderLibEvents_OnOverseaFutureOpenInterestGWStatusEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaFutureOpenInterestGWStatusDelegate && SinkHelper.m_OnOverseaFutureOpenInterestGWStatusDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Adding to this event while a handler for another event is live adds a second sink to the
		/// same connection point, not a second connection point.
		/// </summary>
		public 
		void add_OnFutureRightsStatus(_ISKOrderLibEvents_OnFutureRightsStatusEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnFutureRightsStatusDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Example: in a list [A] where A was added for another event, A's field here is null, so
		/// there is no match. The connection point stays even though count is 1.
		/// </summary>
		public 
		void remove_OnFutureRightsStatus(_ISKOrderLibEvents_OnFutureRightsStatusEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnFutureRightsStatusDelegate && SinkHelper.m_OnFutureRightsStatusDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// The helper is listed only after both its cookie and its delegate are set, so a remove
		/// never sees a half-filled entry.
		/// </summary>
		public 
		void add_OnOverseaFutureRightsStatus(_ISKOrderLibEvents_OnOverseaFutureRightsStatusEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaFutureRightsStatusDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Whether the connection point is released depends only on the total list size, not on how
		/// many handlers remain for this particular event.
		/// </summary>
		public 
		void remove_OnOverseaFutureRightsStatus(_ISKOrderLibEvents_OnOverseaFutureRightsStatusEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaFutureRightsStatusDelegate && SinkHelper.m_OnOverseaFutureRightsStatusDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Helpers added through this accessor go into the one shared list with all the others, and
		/// the finalizer unadvises them all together.
		/// </summary>
		public 
		void add_OnOpenInterestJson(_ISKOrderLibEvents_OnOpenInterestJsonEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOpenInterestJsonDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Unadvise is called before the release decision, so the last helper is detached from the
		/// connection point before the reference to the connection point is dropped.
		/// </summary>
		public 
		void remove_OnOpenInterestJson(_ISKOrderLibEvents_OnOpenInterestJsonEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOpenInterestJsonDelegate && SinkHelper.m_OnOpenInterestJsonDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// Init, if needed, runs before the helper is created, so no helper is built when the
		/// connection point lookup fails.
		/// </summary>
		public 
		void add_OnOverseaFutureOpenInterestWithDetails(_ISKOrderLibEvents_OnOverseaFutureOpenInterestWithDetailsEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOverseaFutureOpenInterestWithDetailsDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Makes at most one Unadvise call per remove, even when several entries hold equal
		/// delegates.
		/// </summary>
		public 
		void remove_OnOverseaFutureOpenInterestWithDetails(_ISKOrderLibEvents_OnOverseaFutureOpenInterestWithDetailsEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOverseaFutureOpenInterestWithDetailsDelegate && SinkHelper.m_OnOverseaFutureOpenInterestWithDetailsDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		
		/// <summary>
		/// On a normal return, like every add accessor, this leaves the list non-null and the
		/// connection point set.
		/// </summary>
		public 
		void add_OnOpenInterestWithDetails(_ISKOrderLibEvents_OnOpenInterestWithDetailsEventHandler d)
		{
			lock(this)
			{
		        if (null == m_ConnectionPoint)
		        {
		        	Init();
		        }

		        _ISKOrderLibEvents_SinkHelper SinkHelper = new _ISKOrderLibEvents_SinkHelper();
		        int cookie = 0;
		        m_ConnectionPoint.Advise(SinkHelper, out cookie);
		        SinkHelper.m_dwCookie = cookie;
		        SinkHelper.m_OnOpenInterestWithDetailsDelegate = d;
		        m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		/// <summary>
		/// Emptying the list here and nulling both fields leaves the provider reusable: a later add
		/// of this or any other event starts again from Init.
		/// </summary>
		public 
		void remove_OnOpenInterestWithDetails(_ISKOrderLibEvents_OnOpenInterestWithDetailsEventHandler d)
		{
			lock(this)
			{
				if (null != m_aEventSinkHelpers)
		        {
		            _ISKOrderLibEvents_SinkHelper SinkHelper;
		            int i, count = m_aEventSinkHelpers.Count;
		            for (i = 0; i < count; i++)
		            {
		                SinkHelper = (_ISKOrderLibEvents_SinkHelper)m_aEventSinkHelpers[i];
		                if (null != SinkHelper.m_OnOpenInterestWithDetailsDelegate && SinkHelper.m_OnOpenInterestWithDetailsDelegate.Equals(d))
		                {
		                    m_aEventSinkHelpers.RemoveAt(i);
		                    m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
		                    if (1 == count)
		                    {
		                        Marshal.ReleaseComObject(m_ConnectionPoint);
		                        m_ConnectionPoint = null;
		                        m_aEventSinkHelpers = null;
		                    }
		                    break;
		                }
		            }
				}
			}
		}
		
		#endregion
	}
}
