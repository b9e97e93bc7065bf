/*
 * Builds lists of concrete condition and action types by reflecting over an assembly. The lists
 * are filtered by an OS-version attribute and sorted by description text. Those types then serve
 * as known types when the rule list is serialized to or from the XML file named in Settings. A
 * static constructor first runs DisplayNotificationAction's non-public
 * InitializeBuiltInDisplayBuilders. Rules stays null until LoadRules runs, and SaveRules raises
 * the static RulesSaved event after writing the file.
 */
using System;
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Rules;
using System.Reflection;
using System.IO;
using Quadarix.Shared.XML.CF;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.RuleItems.Actions;

namespace Quadarix.MailNotification
{
    public class RulesManager
    {
        private List<Type> conditions;
        private List<Type> actions;
        private List<Rule> rules;
        /// <summary>
        /// The event is static, so its subscribers hear about a save from any instance.
        /// </summary>
        private static EventHandler rulesSaved;
        private string rulesFileName;
 

        public static event EventHandler RulesSaved
        {
            // Synchronized accessors stop concurrent subscribe and unsubscribe calls from losing a
            // handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { rulesSaved += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { rulesSaved -= value; }
        }


        /// <summary>
        /// Runs once before the type is first used. It sorts DisplayNotificationAction's non-public
        /// static methods by name and invokes every method named InitializeBuiltInDisplayBuilders.
        /// </summary>
        static RulesManager()
        {
            // Load all of the DisplayBuilders that are private
            System.Reflection.MethodInfo[] methods = typeof(DisplayNotificationAction).GetMethods(BindingFlags.NonPublic | BindingFlags.Static);

            // Have Sort in Ascending order
            Array.Sort(methods,
               delegate(MethodInfo methodInfo1, MethodInfo methodInfo2)
               {
                   return methodInfo1.Name.CompareTo(methodInfo2.Name);
               });

            foreach (MethodInfo m in methods)
            {
                if (m.Name == "InitializeBuiltInDisplayBuilders")
                {
                    // The invoke passes a null target because the methods are static, and null
                    // arguments, so each matching method must take no parameters.
                    m.Invoke(null, null);
                }
            }
        }

        internal RulesManager()
        {
            // Conditions and actions are scanned here, while the rule list itself is left for
            // LoadRules.
            conditions = LoadRuleItems(typeof(Condition));
            actions = LoadRuleItems(typeof(Interfaces.Rules.Action));
            rulesFileName = Settings.RulesFileName;
        }

        internal List<Type> Conditions
        {
            get
            {
                return conditions;
            }
            set
            {
                conditions = value;
            }
        }

        internal List<Type> Actions
        {
            get
            {
                return actions;
            }
            set
            {
                actions = value;
            }
        }

        public List<Rule> Rules
        {
            get
            {
                return rules;
            }
            set
            {
                rules = value;
            }
        }

        private List<Type> LoadRuleItems(Type baseType)
        {
            List<Type> typeList = new List<Type>();
            // The types scanned are those in the assembly of the method that called LoadRuleItems.
            Assembly assembly = Assembly.GetCallingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                // Abstract types are skipped. baseType itself is kept when it is concrete, because
                // TypeInheritsFrom returns true on equality.
                if (!type.IsAbstract && TypeInheritsFrom(baseType, type) && VersionSupported(type))
                {
                    typeList.Add(type);
                }
            }

            //sort alpha
            typeList.Sort(new Comparison<Type>(CompareBaseRuleItems));

            return typeList;

        }

        /// <summary>
        /// Checks run in a fixed order: an exact specific version; otherwise both bounds,
        /// inclusive; otherwise whichever single bound is set. A type with no attribute, or with no
        /// values in it, is always supported. For example, a minimum of 5.1 on OS 5.2 with no
        /// maximum returns true.
        /// </summary>
        private bool VersionSupported(Type type)
        {
            MobileVersionAttribute mobileVersion = GetMobileVersionAttribute(type);

            if (mobileVersion != null)
            {
                if (mobileVersion.SpecificVersion != null)
                {
                    return mobileVersion.SpecificVersion == System.Environment.OSVersion.Version;
                }
                else if (mobileVersion.MinVersion != null && mobileVersion.MaxVersion != null)
                {
                    if (System.Environment.OSVersion.Version >= mobileVersion.MinVersion)
                    {
                        return System.Environment.OSVersion.Version <= mobileVersion.MaxVersion;
                    }
                    return false;
                }
                else if (mobileVersion.MinVersion != null)
                {
                    return System.Environment.OSVersion.Version >= mobileVersion.MinVersion;
                }
                else if (mobileVersion.MaxVersion != null)
                {
                    return System.Environment.OSVersion.Version <= mobileVersion.MaxVersion;
                }
                return true;
            }
            return true;
        }

        private MobileVersionAttribute GetMobileVersionAttribute(Type type)
        {
            // With inherit set to true, an attribute on a base class counts too. Finding more than
            // one attribute returns null, and the type is then treated as supported.
            Object[] mobileVersionAttributes = type.GetCustomAttributes(typeof(MobileVersionAttribute), true);
            if (mobileVersionAttributes.Length == 1)
            {
                return (MobileVersionAttribute)mobileVersionAttributes[0];
            }
            return null;
        }

        private string GetDescriptionAttributeText(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(DescriptionAttribute), true);

            if (attributes.Length == 1)
            {
                DescriptionAttribute descAttribute = (DescriptionAttribute)attributes[0];
                return descAttribute.GetDescription();
            }
            // Types without exactly one DescriptionAttribute sort as the empty string, which
            // places them first.
            return string.Empty;
        }

        private int CompareBaseRuleItems(Type type1, Type type2)
        {
            return string.Compare(GetDescriptionAttributeText(type1), GetDescriptionAttributeText(type2));
        }

        /// <summary>
        /// Walks only the BaseType chain, so baseType must be a class; implementing an interface
        /// never matches.
        /// </summary>
        internal bool TypeInheritsFrom(Type baseType, Type childType)
        {
            if (childType == typeof(object))
                return false;

            if (childType == baseType)
                return true;

            if (childType.BaseType == null)
                return false;

            return TypeInheritsFrom(baseType, childType.BaseType);
        }

        public void SaveRules()
        {
            FileInfo rulesFileNameInfo = new FileInfo(rulesFileName);

            if (!rulesFileNameInfo.Directory.Exists)
            {
                Directory.CreateDirectory(rulesFileNameInfo.Directory.FullName);
            }

            // Every loaded condition and action type is passed as a known type so the serializer
            // can write the rule items by their concrete types.
            List<Type> ruleItemTypes = new List<Type>(conditions);
            ruleItemTypes.AddRange(actions);
            XMLUtils.SerializeXMLToFile(rulesFileName, rules, ruleItemTypes.ToArray());
            if (rulesSaved != null)
            {
                // The sender is null because the event is static.
                rulesSaved(null, new EventArgs());
            }
        }

        public void LoadRules()
        {
            if (System.IO.File.Exists(rulesFileName))
            {
                // The array joins conditions then actions, the same known types that SaveRules
                // uses, so files written by SaveRules can be read back.
                Type[] baseTypes = new Type[conditions.Count + actions.Count];
                for (int i = 0; i < conditions.Count; i++)
                {
                    baseTypes[i] = conditions[i];
                }

                for (int i = conditions.Count; i < actions.Count + conditions.Count; i++)
                {
                    baseTypes[i] = actions[i - conditions.Count];
                }

                rules = (List<Rule>)XMLUtils.DeserializeXmlFromFile(rulesFileName, typeof(List<Rule>), baseTypes);
            }
            else
            {
                // A missing file gives an empty list rather than null, so Rules can be used right
                // after loading.
                rules  = new List<Rule>();
            }
        }
    }
}
