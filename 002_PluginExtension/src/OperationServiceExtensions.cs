/*
 * Shortcuts for host notification, error and warning messages that fill in a source label and a
 * five-second default timeout.
 */
using System;
using Resto.Front.Api;

namespace Plugin.Extension
{
    public static class OperationServiceExtensions
    {
        public static void AddNotificationMessage(this IOperationService operationService, string message, TimeSpan? timeout = default)
        {
            // nameof yields the literal text ProjectName, not the constant's value. A null timeout
            // becomes five seconds.
            operationService.AddNotificationMessage(message, nameof(Consts.ProjectName), timeout ?? TimeSpan.FromSeconds(5));
        }

        public static void AddErrorMessage(this IOperationService operationService, string message, TimeSpan? timeout = default)
        {
            operationService.AddErrorMessage(message, nameof(Consts.ProjectName), timeout ?? TimeSpan.FromSeconds(5));
        }

        public static void AddWarningMessage(this IOperationService operationService, string message, TimeSpan? timeout = default)
        {
            operationService.AddWarningMessage(message, nameof(Consts.ProjectName), timeout ?? TimeSpan.FromSeconds(5));
        }
    }
}
