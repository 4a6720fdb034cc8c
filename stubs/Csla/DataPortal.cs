// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): local in-process DataPortal, RunLocal/Transactional, ApplicationContext.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Principal;
using System.Threading;

namespace Csla
{
    /// <summary>
    /// Every call runs in-process on the caller's thread. CSLA's DataPortal can instead route calls
    /// through a configured proxy to a remote server, and it calls the
    /// DataPortal_OnDataPortalInvoke hooks, which this stub never does.
    /// </summary>
    public static class DataPortal
    {
        public static T Create<T>()
        {
            object obj = CreateInstance(typeof(T));
            IEditableObject editable = obj as IEditableObject;
            if (editable != null)
                editable.PortalMarkNew();
            CallMethod(obj, "DataPortal_Create", null);
            return (T)obj;
        }

        public static T Fetch<T>(object criteria)
        {
            object obj = CreateInstance(typeof(T));
            IEditableObject editable = obj as IEditableObject;
            if (editable != null)
                editable.PortalMarkOld();
            CallMethod(obj, "DataPortal_Fetch", criteria);
            return (T)obj;
        }

        // The criteria classes are nested in the business class they belong to.
        public static void Delete(object criteria)
        {
            object obj = CreateInstance(criteria.GetType().DeclaringType);
            CallMethod(obj, "DataPortal_Delete", criteria);
        }

        public static T Execute<T>(T obj) where T : CommandBase
        {
            return (T)Update(obj);
        }

        public static object Update(object obj)
        {
            IEditableObject editable = obj as IEditableObject;
            if (editable != null)
            {
                if (editable.IsDeleted)
                {
                    if (!editable.IsNew)
                        CallMethod(obj, "DataPortal_DeleteSelf", null);
                    editable.PortalMarkNew();
                }
                else
                {
                    if (editable.IsNew)
                        CallMethod(obj, "DataPortal_Insert", null);
                    else
                        CallMethod(obj, "DataPortal_Update", null);
                    editable.PortalMarkOld();
                }
            }
            else if (obj is CommandBase)
            {
                CallMethod(obj, "DataPortal_Execute", null);
            }
            else
            {
                CallMethod(obj, "DataPortal_Update", null);
            }
            return obj;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        // Finds the (possibly private) DataPortal_XXX method on the type or its base types; with a
        // criteria, the overload whose parameter type is the criteria's type (or the nearest one that accepts it).
        private static void CallMethod(object obj, string name, object criteria)
        {
            Type argType = criteria == null ? null : criteria.GetType();
            MethodInfo found = null;
            for (Type t = obj.GetType(); t != null && found == null; t = t.BaseType)
            {
                MethodInfo assignable = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (argType == null)
                    {
                        if (ps.Length == 0) { found = m; break; }
                    }
                    else if (ps.Length == 1)
                    {
                        if (ps[0].ParameterType == argType) { found = m; break; }
                        if (assignable == null && ps[0].ParameterType.IsAssignableFrom(argType))
                            assignable = m;
                    }
                }
                if (found == null)
                    found = assignable;
            }
            if (found == null)
                throw new NotSupportedException("Method " + name + " not implemented on " + obj.GetType().FullName);
            // An exception thrown by a DataPortal_XXX method reaches the caller unwrapped with its
            // original stack. CSLA instead wraps it in a DataPortalException, so catch blocks
            // written for that type do not fire here.
            try
            {
                found.Invoke(obj, argType == null ? null : new object[] { criteria });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }

    public enum TransactionalTypes
    {
        TransactionScope
    }

    // No-op here: the children open their own SQLite connections, which an ambient transaction would lock.
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransactionalAttribute : Attribute
    {
        private readonly TransactionalTypes _type;

        public TransactionalAttribute(TransactionalTypes transactionType)
        {
            _type = transactionType;
        }
    }

    public static class ApplicationContext
    {
        public static IPrincipal User
        {
            get
            {
                IPrincipal user = Thread.CurrentPrincipal;
                if (user == null)
                    user = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
                return user;
            }
        }
    }
}
