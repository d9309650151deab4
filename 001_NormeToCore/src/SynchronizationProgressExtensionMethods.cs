/*
 * List helpers for synchronisation progress. One averages the progress values into a single
 * overall figure, and the other checks whether any entry belongs to a given bank contact. Null or
 * empty lists give 0 or false.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace NormeTo.Core
{
    public static class SynchronizationProgressExtensionMethods
    {
        public static float ToOverallProgress(this IList<SynchronizationProgress> progresses)
        {
            float result;
            if (progresses is null)
            {
                result = 0;
                return result;
            }

            if (progresses.Count == 0) return 0;
            result = Math.Min(1, progresses.Select(p => p.Progress).Sum() / progresses.Count);
            // The average is capped at 1 and raised to at least 0.1, so values of 0.02 and 0.04
            // average 0.03 and report 0.1.
            return result > 0.1 ? result : 0.1f;
        }

        public static bool ContainsProgressForBankContact(this IList<SynchronizationProgress> progresses, int bankContactId)
        {
            if (progresses is null)
            {
                return false;
            }

            if (progresses.Count == 0) return false;

            return progresses.Where(p => p.BankContactId == bankContactId).Count() > 0;
        }
    }
}
