using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

using System.Windows.Forms;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Maps DslViolationId values to messages, codes and severities, and reports them to the
    /// validation context.
    /// </summary>
    internal static class DslValidationUtility
    {
        #region Basic Helpers

        // Cache of ErrorId's mapped to their default error message strings and 
        // their violation type. All error messages are fetched and cached because
        // the resources will be needed anyway during validation and by fetching
        // them once, all future use is made faster. Also, there is a real benefit
        // in terms of working set gains by not carrying around an instance
        // of a ResourceManager until and unless needed.
        private static Dictionary<DslViolationId, ViolationError> errorMap;

        // Type helper to store the errors
        private struct ViolationError
        {
            internal ViolationError(string errCode, string errorString, ViolationType violationType)
            {
                ErrorCode = errCode;
                ErrorString = errorString;
                this.violationType = violationType;
            }
            internal ViolationType violationType;
            internal string ErrorCode;
            internal string ErrorString;
        }

        /// <summary>
        /// Helper to fetch the error strings from the resource and put it in the
        /// dictionary.
        /// </summary>
        static DslValidationUtility()
        {
            // Capacity is only a starting size; more ids simply grow the dictionary.
            errorMap = new Dictionary<DslViolationId, ViolationError>(100);
            foreach (DslViolationId id in Enum.GetValues(typeof(DslViolationId)))
            {
                string errorId = Enum.GetName(typeof(DslViolationId), id);
                try
                {
                    // A missing resource gives an empty message rather than no entry, so the id
                    // still reports.
                    string errString = Code.Validation.ValidationStrings.ResourceManager.GetString(errorId, Code.Validation.ValidationStrings.Culture);
                    if (errString == null)
                        errString = "";
                    // Severity comes from the enum name's first letter: W is a warning, N a
                    // message, anything else an error.
                    errorMap.Add(id, new ViolationError(ConstructErrorCode(id), errString,
                                                        errorId.StartsWith("W", StringComparison.OrdinalIgnoreCase) ? ViolationType.Warning :
                                                        errorId.StartsWith("N", StringComparison.OrdinalIgnoreCase) ? ViolationType.Message :
                                                        ViolationType.Error));
                }
                catch (System.Resources.MissingManifestResourceException) // in case we have missing resources
                { }
                catch (System.ArgumentException) // in case of duplicate errors
                { }
            }
        }

        /// <summary>
        /// Helper function to generate errorcode for the given ErrorId
        /// </summary>
        /// <param name="errorId">Error Id assigned to that particular error</param>
        /// <returns>The error code string</returns>
        internal static string ConstructErrorCode(DslViolationId errorId)
        {
            int errid = (int)errorId;
            // Padded to four digits with invariant culture; id 7 gives "DSL0007", id 12345 gives
            // "DSL12345".
            return "DSL" + errid.ToString("D4", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Helper function to get the localized formated string given the Error Id and
        /// the format parameters.
        /// </summary>
        /// <param name="errorId">The error Id assigned to the error.</param>
        /// <param name="args">Object array which has the arguments to be placed in the format strings</param>
        /// <returns></returns>
        internal static string GetErrorMessage(DslViolationId errorId, params object[] args)
        {
            ViolationError error;
            // Ids skipped by the static constructor after an exception give an empty message.
            if (!errorMap.TryGetValue(errorId, out error))
                return string.Empty;

            // If there are no parameters passed in then return
            // just the original error message.
            if (args == null || args.Length == 0)
                return error.ErrorString;

            try
            {
                // Too few arguments for the placeholders throws FormatException, caught below.
                return string.Format(CultureInfo.CurrentCulture, error.ErrorString, args);
            }
            catch (FormatException)
            {
                // Don't let a badly formated string crash an entire save operation
                return string.Empty;
            }
        }

        /// <summary>
        /// Helper function to report to the validation framework that a validation 
        /// error has occurred.
        /// </summary>
        /// <param name="context">The context within which the violation has occurred</param>
        /// <param name="errorId">DSL Constraint Id assigned to the error</param>
        /// <param name="displayErrorMessage">Localized display error message to be reported </param>
        /// <param name="args">Refer "showErrorListItems" parameter of <see cref="LogViolation"/></param>
        /// <returns>Was the validation error reported successfully?</returns>
        internal static bool ReportConstraintViolation(ValidationContext context, DslViolationId errorId, string displayErrorMessage, params ModelElement[] args)
        {
            ViolationError error;
            // Unknown ids are not logged; the caller learns this only from the false return.
            if (errorMap.TryGetValue(errorId, out error))
            {
                context.LogViolation(error.violationType, displayErrorMessage, error.ErrorCode, args);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Report a constraint violation that can request highlighting of any number of
        /// elements in the design surface.
        /// </summary>
        /// <param name="context">The context within which the violation has occurred</param>
        /// <param name="errorId">DSL Constraint Id assigned to the error</param>
        /// <param name="arguments">A mixed bag of element list, or regular message arguments. Message arguments must be strings</param>
        // We can't localize all the strings as the string format can't be determined in a
        // generic way
        internal static void ReportViolation(ValidationContext context, DslViolationId errorId, params object[] arguments)
        {
            // Sizes the string array first: strings and nulls become message arguments, nulls as
            // empty strings.
            int arraySize = 0;
            int count;
            for (count = 0; count < arguments.Length; ++count)
            {
                if (arguments[count] is string || arguments[count] == null)
                    ++arraySize;
            }

            string[] others = new string[arraySize];
            var showErrorListItems = new List<ModelElement>();

            // Only strings and nulls advance this index, so it never exceeds arraySize.
            int messageIndex = 0;

            for (int index = 0; index < arguments.Length; ++index)
            {
                if (arguments[index] is string)
                    others[messageIndex++] = (arguments[index] as string);
                else if (arguments[index] is ModelElement)
                    showErrorListItems.Add(arguments[index] as ModelElement);
                else if (arguments[index] == null)
                    others[messageIndex++] = "";
                else if (arguments[index].GetType().IsArray)
                    showErrorListItems.AddRange(arguments[index] as ModelElement[]);
            }

            // The result is ignored, so a missing id silently reports nothing.
            DslValidationUtility.ReportConstraintViolation(context, errorId, GetErrorMessage(errorId, others), showErrorListItems.ToArray());
        }
        #endregion
    }
}
