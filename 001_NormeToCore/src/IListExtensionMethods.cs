namespace NormeTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    using MvvmCross.Platform;

    /// <summary>
    /// This class defines extension methods on the interface <see cref="IList{T}"/>.
    /// </summary>
    public static class IListExtensionMethods
    {
        /// <summary>
        /// Determines whether the specified index is a valid index in the <paramref name="list"/>.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the items in the list.
        /// </typeparam>
        /// <param name="list">
        /// The list in which the validity of the index should be checked.
        /// </param>
        /// <param name="index">
        /// The index by which the items in the <paramref name="list"/> can be addressed.
        /// </param>
        /// <returns>
        /// True if the index is valid for addressing an item in the specified <paramref name="list"/>, otherwise false.
        /// </returns>
        public static bool IsValidIndex<T>(this IList<T> list, int index)
        {
            // A negative index is rejected before Count is read, so a null list yields false here
            // for negative indexes but throws for any other index.
            if (index < 0)
            {
                return false;
            }

            return index < list.Count;
        }

        /// <summary>
        /// Reflects the the order of items in the list to their precomputed weights. When this method
        /// returns, the value of the <see cref="IWeightable.Weight"/> for each item will contain a
        /// value that is identical to their order in the enumeration of the <see cref="IList{T}"/>.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the items in the list, such that each item has a
        /// <see cref="IWeightable.Weight"/>.
        /// </typeparam>
        /// <param name="weightedList">
        /// The <see cref="IList{T}"/>, whose items have a <see cref="IWeightable.Weight"/>.
        /// </param>
        public static void ReflectListOrderToWeight<T>(this IList<T> weightedList)
            where T : IWeightable
        {
            // Weights follow the current positions, so this must run after any reorder. Example:
            // items [A, B, C] get weights 0, 1, 2.
            for (var assigningWeightToIndex = 0; assigningWeightToIndex < weightedList.Count; assigningWeightToIndex++)
            {
                var weightedItem = weightedList[assigningWeightToIndex];

                // Only reference-type items keep this weight in the list; for a struct T the
                // assignment lands on a local copy.
                weightedItem.Weight = assigningWeightToIndex;
            }
        }

        /// <summary>
        /// Moves the item within the specified <paramref name="list"/>, that is addressed via the index
        /// <paramref name="fromIndex"/>, to that at the destination index <paramref name="toIndex"/>.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the <paramref name="list"/>' items.
        /// </typeparam>
        /// <param name="list">
        /// The list in which the item should be moved.
        /// </param>
        /// <param name="fromIndex">
        /// The index by which this method can gain access to that item, whose position is to be changed.
        /// </param>
        /// <param name="toIndex">
        /// The index which defines the item's new location.
        /// </param>
        public static void Move<T>(this IList<T> list, int fromIndex, int toIndex)
        {
            // This check comes before validation, so two equal indexes return silently even when
            // both are out of range, and nothing is logged.
            if (fromIndex == toIndex)
            {
                return;
            }

            if (!list.IsValidIndex(index: fromIndex))
            {
                list.LogInvalidIndex(index: fromIndex, additionalInfo: "fromIndex is invalid");
                return;
            }

            // toIndex is checked against the count before removal, so Count - 1 is accepted and
            // ends up appending the item as the last element.
            if (!list.IsValidIndex(index: toIndex))
            {
                list.LogInvalidIndex(index: toIndex, additionalInfo: "toIndex is invalid");
                return;
            }

            var item = list[fromIndex];

            // After this removal every later item shifts down by one, so toIndex refers to the
            // list without the item. Example: [A, B, C, D] with Move(0, 2) becomes [B, C, D] and
            // then [B, C, A, D], leaving A at index 2.
            list.RemoveAt(fromIndex);

            list.Insert(toIndex, item);
        }

        /// <summary>
        /// Logs invalid index access on specified <paramref name="list"/>.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the items in the <paramref name="list"/>.
        /// </typeparam>
        /// <param name="list">
        /// The <see cref="IList{T}"/> in which the invalid index access occurred.
        /// </param>
        /// <param name="index">
        /// The index, that was attempted to access.
        /// </param>
        /// <param name="additionalInfo">
        /// An optional description providing further information regarding the invalid access attempt.
        /// </param>
        /// <param name="file">
        /// The source file in which the method was called: This parameter is set by the compiler, thus
        /// should in general not be provided explicitly when calling this method.
        /// </param>
        /// <param name="member">
        /// The member in which the method was called in the <paramref name="file"/>: This parameter is set by the compiler,
        /// thus should in general not be provided explicitly when calling this method.
        /// </param>
        /// <param name="line">
        /// The line number at which the method was called in the <paramref name="file"/>: This parameter is set by the compiler,
        /// thus should in general not be provided explicitly when calling this method.
        /// </param>
        public static void LogInvalidIndex<T>(
            this IList<T> list,
            int index,
            string additionalInfo = "",
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "",
            [CallerLineNumber] int line = 0)
        {
            // The caller attributes are filled at the call site. When Move calls this method, they
            // report Move and this file, not Move's caller. Only the file name is logged, not its
            // directory. Placeholder {5} is the count, although it is passed last.
            Mvx.Trace(@"An invalid index (={0}, actual count={5}) was used in {1}, {2}, {3}: {4}", index, Path.GetFileName(file), member, line, additionalInfo, list.Count);
        }

        /// <summary>
        /// Resets all contained <see cref="IResettable"/> items to their initial state.
        /// </summary>
        /// <param name="list">
        /// The <see cref="IList{T}"/>, that is expected to contain <see cref="IResettable"/> items.
        /// </param>
        public static void ResetResettablesInList<T>(this IList<T> list)
        {
            foreach (var item in list)
            {
                // Items that do not implement IResettable, and null items, are skipped without
                // notice.
                var resettable = item as IResettable;

                resettable?.Reset();
            }
        }

        /// <summary>
        /// Gets a list of all exceptions that are contained in the specified <paramref name="tasks"/>.
        /// </summary>
        /// <param name="tasks">
        /// The <see cref="IList{T}"/>, that is expected to contain <see cref="Task"/> objects.
        /// </param>
        /// <returns>
        /// A <see cref="List{T}"/> containing alls exceptions that where catched within all
        /// of the <paramref name="tasks"/> specified.
        /// </returns>
        public static List<Exception> GetExceptions(this IList<Task> tasks)
        {
            var exceptions = new List<Exception>();

            foreach (var task in tasks)
            {
                // Task.Exception is non-null only for faulted tasks, so canceled, running and
                // successful tasks add nothing.
                if (task.Exception == null)
                {
                    continue;
                }

                var aggregateException = task.Exception;

                if (aggregateException != null)
                {
                    // This flattens only one level. Example: two faulted tasks with one and two
                    // inner exceptions give three entries, in task order.
                    exceptions.AddRange(aggregateException.InnerExceptions);
                }
                else
                {
                    exceptions.Add(task.Exception);
                }
            }

            return exceptions;
        }

        /// <summary>
        /// Creates an exception from the <paramref name="innerExceptions"/> for the passed
        /// <paramref name="numberOfAffectedBankContacts"/>.
        /// </summary>
        /// <param name="innerExceptions">
        /// The <see cref="IList{T}"/> of <see cref="Exception"/>s, whose messages are to be
        /// concludes within the created <see cref="Exception"/>.
        /// </param>
        /// <param name="numberOfAffectedBankContacts">
        /// An <see cref="int"/> specifying the number of contacts, for which the exception
        /// occurred - this is used for building the message of the returned <see cref="Exception"/>.
        /// </param>
        /// <returns>
        /// An <see cref="Exception"/> concluding messages of all specified <paramref name="innerExceptions"/>
        /// as well as the <paramref name="numberOfAffectedBankContacts"/>.
        /// </returns>
        public static SynchronizationException CreateSynchronizationException(this IList<Exception> innerExceptions, int numberOfAffectedBankContacts)
        {
            // Any count other than exactly 1, including 0, takes the plural wording.
            var multipleOrOneException = innerExceptions.Count == 1 ? "An exception" : "Multiple exceptions";

            // Example: 3 exceptions and 2 contacts give "Multiple exceptions occurred while
            // gathering account-data for 2 bank-contacts".
            var numberOfContacts = numberOfAffectedBankContacts == 1 ? "1 bank-contact" : $"{numberOfAffectedBankContacts} bank-contacts";

            return new SynchronizationException($"{multipleOrOneException} occurred while gathering account-data for {numberOfContacts}", innerExceptions);
        }

        /// <summary>
        /// Converts the <paramref name="list"/> of <see cref="Credentials"/> the to a new
        /// <see cref="IList{T}"/> that consists of all of their respective
        /// <see cref="BankContact"/>s.
        /// </summary>
        /// <param name="list">
        /// The <see cref="IList{T}"/> of <see cref="Credentials"/>, that should be converted.
        /// </param>
        /// <returns>
        /// An <see cref="IList{T}"/> that contains all of the
        /// <paramref name="list"/>'s elements' respective <see cref="Credentials.BankContact"/>s,
        /// if they're not null.
        /// </returns>
        public static IList<BankContact> ToListOfBankContacts(this IList<Credentials> list)
        {
            // A null list yields a new empty list instead of null, so callers can always enumerate
            // the result.
            if (list == null)
            {
                return new List<BankContact>();
            }

            var bankContacts = new List<BankContact>();

            foreach (var credentials in list)
            {
                // The entries themselves must be non-null, because BankContact is read from each
                // one without a guard.
                if (credentials.BankContact == null)
                {
                    continue;
                }

                bankContacts.Add(credentials.BankContact);
            }

            return bankContacts;
        }

        /// <summary>
        /// Gets all items from the <paramref name="list"/> that have a not null
        /// <see cref="Credentials.BankContact"/> property and whose DRAVAVAN-BankContact property,
        /// determined by <see cref="BankContactExtensionMethods.IsDravavanBankContact"/>, yields true.
        /// </summary>
        /// <param name="list">
        /// The <see cref="IList{T}"/> of <see cref="Credentials"/> objects in which the
        /// <see cref="BankContact"/>s, matching the criteria, are to be found.
        /// </param>
        /// <returns>
        /// An <see cref="IList{T}"/> containing only those items of the <paramref name="list"/>, whose
        /// <see cref="Credentials.BankContact"/> property is not null and with is DRAVAVAN-BankContact
        /// property yielding true.
        /// </returns>
        public static IList<Credentials> GetCredentialsOfDravavanBankContacts(this IList<Credentials> list)
        {
            if (list == null)
            {
                return new List<Credentials>();
            }

            var resultingList = new List<Credentials>();

            foreach (var credentials in list)
            {
                var bankContact = credentials.BankContact;

                // The null test must stay first; the short-circuit keeps IsDravavanBankContact
                // from being called on null. The result keeps the Credentials objects, in input
                // order.
                if (bankContact == null || !bankContact.IsDravavanBankContact())
                {
                    continue;
                }

                resultingList.Add(credentials);
            }

            return resultingList;
        }
    }
}
