/*
 * Rule helpers for registry conditions, used by AddRegistryExistsCondition, plus the resolver that
 * supplies its registry path. Unlike the rules in WorkFlowConditionBuilder, both rules here set
 * ConnectingOperator to And. Each call appends exactly one new Rule to the list it is given.
 */
using System.Collections.Generic;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Builders.WorkFlows
{
    internal static class WorkFlowRegistryConditionBuilder
    {
        /// <summary>
        /// Takes no input: the type criterion is always the fixed string ExpandString, compared
        /// with StringEquals.
        /// </summary>
        internal static void AddRegistryTypeRule(this List<Rule> rules)
        {
            var rule = new Rule
            {
                Type = "Resource",
                ConnectingOperator = Enums.ConnectingOperatorType.And.GetDescription(),
                Criteria = new Criteria
                {
                    Property = "Type",
                    Operator = "StringEquals",
                    Value = "ExpandString"
                }
            };

            rules.Add(rule);
        }

        /// <summary>
        /// Containment test, so the registry value only has to include registryValue. A null
        /// argument is stored unchanged as a null Value.
        /// </summary>
        internal static void AddRegistryValueRule(this List<Rule> rules, string registryValue)
        {
            var rule = new Rule
            {
                Type = "Resource",
                ConnectingOperator = Enums.ConnectingOperatorType.And.GetDescription(),
                Criteria = new Criteria
                {
                    Property = "Value",
                    Operator = "StringContains",
                    Value = registryValue
                }
            };

            rules.Add(rule);
        }

        /// <summary>
        /// Fills the {0} placeholder with ApplicationUniqueId. For example, the id "abc" gives
        /// HKLM\Software\Galmevik\Updates\Installed\abc. A null id leaves an empty final segment.
        /// </summary>
        internal static string GetResolvedRegistryPath(this WorkFlowContext context)
        {
            return string.Format(Constants.RegistryPathTemplate, context.SvmTaskData.ApplicationUniqueId);
        }
    }
}
