/*
 * Appends Resource conditions for an application, a file or a registry entry to a workflow's list
 * of If objects. Each public method builds a new rule list and fills it through the private
 * helpers here and the registry helpers in WorkFlowRegistryConditionBuilder. It then wraps that
 * list in one non-negated If whose connecting operator comes from ConnectingOperatorType.And. The
 * lists are changed in place, so the order of calls sets the order of the conditions and of the
 * rules inside each one.
 */
using System.Collections.Generic;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Builders.WorkFlows
{
    internal static class WorkFlowConditionBuilder
    {
        /// <summary>
        /// Matches the application by name only: the single rule is a StringContains test on
        /// ApplicationName, not an exact comparison.
        /// </summary>
        internal static void AddAppExistsCondition(this List<If> conditionsList, WorkFlowContext context)
        {
            var rules = new List<Rule>();
            rules.AddNameRule(context.SvmTaskData.ApplicationName);

            var ifObject = new If()
            {
                Type = "Resource",
                Resource = "Application",
                Negation = false,
                Rules = rules,
                ConnectingOperator = Enums.ConnectingOperatorType.And.GetDescription()
            };

            conditionsList.Add(ifObject);
        }

        /// <summary>
        /// The path rule is added before the version rule. A null version makes version.ToString()
        /// in AddVersionRule throw, so no condition is appended. For example, GreaterThanOrEquals
        /// with new Version(2, 1) gives a Version criterion whose value is "2.1".
        /// </summary>
        internal static void AddFileExistsCondition(this List<If> conditionsList, Enums.VersionOperatorType type, System.Version version, string path)
        {
            var rules = new List<Rule>();
            rules.AddPathRule(path);
            rules.AddVersionRule(type, version);

            var ifObject = new If()
            {
                Resource = "File",
                Negation = false,
                Type = "Resource",
                Rules = rules,
                ConnectingOperator = Enums.ConnectingOperatorType.And.GetDescription()
            };

            conditionsList.Add(ifObject);
        }

        /// <summary>
        /// The path, name and value rules all receive the same resolved registry path, computed by
        /// three separate calls. The type rule between them always asks for ExpandString.
        /// </summary>
        internal static void AddRegistryExistsCondition(this List<If> conditionsList, WorkFlowContext context)
        {
            var rules = new List<Rule>();
            rules.AddPathRule(context.GetResolvedRegistryPath());
            rules.AddNameRule(context.GetResolvedRegistryPath());
            rules.AddRegistryTypeRule();
            rules.AddRegistryValueRule(context.GetResolvedRegistryPath());
            var ifObject = new If()
            {
                Resource = "Registry",
                Negation = false,
                Type = "Resource",
                Rules = rules,
                ConnectingOperator = Enums.ConnectingOperatorType.And.GetDescription()
            };

            conditionsList.Add(ifObject);
        }

        /// <summary>
        /// Path comparison is exact (StringEquals), unlike the name rule's StringContains. Like the
        /// version and name rules, this rule leaves ConnectingOperator unset, whereas the registry
        /// rules set it to And.
        /// </summary>
        private static void AddPathRule(this List<Rule> rules, string path)
        {
            var pathRule = new Rule
            {
                Type = "Resource",
                Criteria = new Criteria
                {
                    Property = "Path",
                    Operator = "StringEquals",
                    Value = path,
                }
            };

            rules.Add(pathRule);
        }

        /// <summary>
        /// The operator text comes from the enum member's GetDescription, and the value is the
        /// Version's own string form, so trailing components appear only if the Version was built
        /// with them.
        /// </summary>
        private static void AddVersionRule(this List<Rule> rules, Enums.VersionOperatorType type, System.Version version)
        {
            var versionRule = new Rule
            {
                Type = "Resource",
                Criteria = new Criteria
                {
                    Property = "Version",
                    Operator = type.GetDescription(),
                    Value = version.ToString()
                }
            };

            rules.Add(versionRule);
        }

        private static void AddNameRule(this List<Rule> rules, string name)
        {
            var nameRule = new Rule()
            {
                Type = "Resource",
                Criteria = new Criteria()
                {
                    Property = "Name",
                    Operator = "StringContains",
                    Value = name
                }
            };

            rules.Add(nameRule);
        }
    }
}
