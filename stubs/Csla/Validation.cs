// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): Csla.Validation rules (ValidationRules, RuleArgs, CommonRules).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Csla.Validation
{
    public delegate bool RuleHandler(object target, RuleArgs e);

    public delegate bool RuleHandler<T, R>(T target, R e) where R : RuleArgs;

    [Serializable]
    public class RuleArgs
    {
        private readonly string _propertyName;
        private string _description;

        // The second argument is the complete message shown when the rule is broken.
        public RuleArgs(string propertyName, string description)
        {
            _propertyName = propertyName;
            _description = description;
        }

        public string PropertyName { get { return _propertyName; } }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }

    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }

        protected ValidationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public class ValidationRules
    {
        private class Rule
        {
            public RuleHandler Handler;
            public RuleArgs Args;
        }

        // Rules hold delegates: they are not serialized, the owner adds them again after deserialization.
        [NonSerialized]
        private object _target;
        [NonSerialized]
        private List<Rule> _rules = new List<Rule>();
        // Indexes (in _rules) of the rules found broken when last checked.
        private readonly List<int> _brokenRules = new List<int>();

        internal ValidationRules(object target)
        {
            _target = target;
        }

        internal void SetTarget(object target)
        {
            _target = target;
            _rules = new List<Rule>();
        }

        public void AddRule(RuleHandler handler, RuleArgs args)
        {
            _rules.Add(new Rule { Handler = handler, Args = args });
        }

        public void AddRule<T>(RuleHandler handler, RuleArgs args)
        {
            AddRule(handler, args);
        }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName)
        {
            AddRule(delegate (object target, RuleArgs e) { return handler((T)target, e); }, new RuleArgs(propertyName, string.Empty));
        }

        public void CheckRules()
        {
            for (int i = 0; i < _rules.Count; i++)
                CheckRule(i);
        }

        internal void CheckRules(string propertyName)
        {
            for (int i = 0; i < _rules.Count; i++)
                if (_rules[i].Args.PropertyName == propertyName)
                    CheckRule(i);
        }

        internal bool IsValid
        {
            get { return _brokenRules.Count == 0; }
        }

        private void CheckRule(int index)
        {
            Rule rule = _rules[index];
            _brokenRules.Remove(index);
            if (!rule.Handler(_target, rule.Args))
                _brokenRules.Add(index);
        }

        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (p.Name == name && p.GetIndexParameters().Length == 0)
                        return p;
            return null;
        }
    }

    public static class CommonRules
    {
        // A common rule on a property the object does not have is not broken.
        private static bool Check<V>(object target, RuleArgs e, Func<V, bool> test)
        {
            PropertyInfo p = ValidationRules.FindProperty(target.GetType(), e.PropertyName);
            return p == null || test((V)p.GetValue(target, null));
        }

        /// <summary>
        /// This leaves e.Description as given, which is empty for a rule added by property name;
        /// CSLA's StringRequired writes its own message into e.Description when the rule is broken.
        /// </summary>
        public static bool StringRequired(object target, RuleArgs e)
        {
            return Check<string>(target, e, v => !string.IsNullOrEmpty(v));
        }

        public static bool StringMaxLength(object target, RuleArgs e)
        {
            return Check<string>(target, e, v => v == null || v.Length <= ((MaxLengthRuleArgs)e).MaxLength);
        }

        public static bool IntegerMinValue(object target, RuleArgs e)
        {
            return Check<int>(target, e, v => v >= ((IntegerMinValueRuleArgs)e).MinValue);
        }

        public static bool MinValue<T>(object target, RuleArgs e) where T : IComparable
        {
            return Check<T>(target, e, v => v.CompareTo(((MinValueRuleArgs<T>)e).MinValue) >= 0);
        }

        [Serializable]
        public class MaxLengthRuleArgs : RuleArgs
        {
            private readonly int _maxLength;

            public MaxLengthRuleArgs(string propertyName, int maxLength)
                : base(propertyName, propertyName + " can not exceed " + maxLength + " characters")
            {
                _maxLength = maxLength;
            }

            public int MaxLength { get { return _maxLength; } }
        }

        [Serializable]
        public class IntegerMinValueRuleArgs : RuleArgs
        {
            private readonly int _minValue;

            public IntegerMinValueRuleArgs(string propertyName, string description, int minValue)
                : base(propertyName, description)
            {
                _minValue = minValue;
            }

            public int MinValue { get { return _minValue; } }
        }

        [Serializable]
        public class MinValueRuleArgs<T> : RuleArgs
        {
            private readonly T _minValue;

            public MinValueRuleArgs(string propertyName, string description, T minValue)
                : base(propertyName, description)
            {
                _minValue = minValue;
            }

            public T MinValue { get { return _minValue; } }
        }
    }
}
