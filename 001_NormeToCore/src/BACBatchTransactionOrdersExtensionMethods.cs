/*
 * Extension checks that classify a batch of transaction orders by comparing its order segment's
 * type to one fixed code each; the match is exact and case-sensitive, so any other code makes all
 * three return false.
 */
using System;
using DDBAC.Net;

namespace NormeTo.Core
    {
    public static class BACBatchTransactionOrdersExtensionMethods
        {
        public static bool AreDateOrders(this BACBatchTransactionOrders orders)
            {
            return orders.OrderSegment.Type.Equals("HKCSB");
            }

        public static bool AreStandingOrders(this BACBatchTransactionOrders orders)
            {
            return orders.OrderSegment.Type.Equals("HKCDB");
            }

        public static bool AreTemplates(this BACBatchTransactionOrders orders)
            {
            return orders.OrderSegment.Type.Equals("HKCVB");
            }
        }
    }
