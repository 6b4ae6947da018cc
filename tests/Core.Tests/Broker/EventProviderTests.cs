/*
 * Builds each event provider by reflection on a fake connection-point container. Two empty
 * handlers are subscribed, the provider is disposed, and the cookies given out by Advise must all
 * come back through Unadvise in the same order. Container serves as both the container and its
 * only connection point, hands out cookies counting up from 1, and throws for members the
 * providers do not use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using CydaTo;
using Xunit;

namespace Core.Tests.Broker
{
    // 008 的事件提供者（COM 連接點的包裝）：訂閱時在連接點上 Advise，Dispose 時 Unadvise 每一個仍在的接收器。
    public class EventProviderTests
    {
        /// <summary>記下 Advise 發出與 Unadvise 收回的 cookie 的連接點容器。</summary>
        sealed class Container : IConnectionPointContainer, IConnectionPoint
        {
            public readonly List<int> Advised = new List<int>();
            public readonly List<int> Unadvised = new List<int>();

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { ppCP = this; }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            /// <summary>
            /// Cookies run 1, 2, … so two subscriptions get distinct cookies and a missed or
            /// repeated Unadvise shows in the comparison.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = Advised.Count + 1; Advised.Add(pdwCookie); }
            public void Unadvise(int dwCookie) { Unadvised.Add(dwCookie); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
        }

        [Theory]
        [InlineData("_ISKOrderLibEvents_EventProvider", "OnAccount")]
        [InlineData("_ISKOSQuoteLibEvents_EventProvider", "OnConnect")]
        [InlineData("_ITeldeZoEvents_EventProvider", "OnConnection")]
        public void DisposeUnadvisesEverySinkStillSubscribed(string provider, string evt)
        {
            Container container = new Container();
            Type type = typeof(SKOrderLibClass).Assembly.GetType("CydaTo." + provider);
            // The provider constructors are not public and take the connection-point container as
            // their only argument.
            IDisposable p = (IDisposable)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { container }, null);
            MethodInfo add = type.GetMethod("add_" + evt);
            Type handler = add.GetParameters()[0].ParameterType;
            // Builds parameters matching the handler delegate's Invoke signature, so one
            // empty-bodied lambda can be compiled for any event type.
            ParameterExpression[] args = handler.GetMethod("Invoke").GetParameters().Select(a => Expression.Parameter(a.ParameterType)).ToArray();
            for (int i = 0; i < 2; i++)
                add.Invoke(p, new object[] { Expression.Lambda(handler, Expression.Empty(), args).Compile() });

            p.Dispose();

            // Equal lists mean every cookie was unadvised once and in the order given out.
            Assert.Equal(container.Advised, container.Unadvised);
        }
    }
}
