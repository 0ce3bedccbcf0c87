/*
 * Subscribes to delivery-order change notifications and maps each event to its order. The
 * subscription is pushed onto the caller's stack, so the caller owns it and ends it by disposing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Resto.Front.Api.Data.Orders;
using Plugin.Test;

namespace Plugin.Test.TestCases.Examples
{
    public static class DeliveryExamples
    {
        public static void CatchingTransferDeliveryOrderToTimeToCookStatus(Stack<IDisposable> subscriptions)
        {
            subscriptions.Push(
                PluginContext.Notifications.DeliveryOrderChanged
                .Select(item => item.Entity)
                .Subscribe(order =>
                {

                })
            );
        }
    }
}
