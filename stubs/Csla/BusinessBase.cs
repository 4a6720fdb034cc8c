// Stand-in for CSLA .NET 2.x/3.0 (not served by any registry): BusinessBase<T>, ReadOnlyBase<T>, CommandBase.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Csla.Validation;

namespace Csla
{
    // Lets the DataPortal do the lifecycle work on any BusinessBase<T>.
    internal interface IEditableObject
    {
        bool IsNew { get; }
        bool IsDeleted { get; }
        void PortalMarkNew();
        void PortalMarkOld();
    }

    /// <summary>
    /// Unlike CSLA's BusinessBase, this stub has no n-level undo (BeginEdit, CancelEdit,
    /// ApplyEdit), so edits cannot be rolled back and Save never checks for an object still being
    /// edited.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase<T> : INotifyPropertyChanged, IEditableObject where T : BusinessBase<T>
    {
        private bool _isNew = true;
        private bool _isDirty = true;
        private bool _isDeleted;
        private bool _isChild;
        private ValidationRules _validationRules;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected BusinessBase()
        {
            AddBusinessRules();
            AddAuthorizationRules();
        }

        public bool IsNew { get { return _isNew; } }
        public bool IsDeleted { get { return _isDeleted; } }
        public bool IsChild { get { return _isChild; } }
        public virtual bool IsDirty { get { return _isDirty; } }
        public virtual bool IsValid { get { return ValidationRules.IsValid; } }

        protected ValidationRules ValidationRules
        {
            get
            {
                if (_validationRules == null)
                    _validationRules = new ValidationRules(this);
                return _validationRules;
            }
        }

        protected abstract object GetIdValue();
        protected virtual void AddBusinessRules() { }
        protected virtual void AddAuthorizationRules() { }

        // No authorization rules are ever added, so every property may be read and written.
        public bool CanReadProperty(bool throwOnFalse) { return true; }
        public bool CanReadProperty(string propertyName) { return true; }
        public bool CanReadProperty(string propertyName, bool throwOnFalse) { return true; }
        public bool CanWriteProperty(bool throwOnFalse) { return true; }

        protected void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            MarkDirty();
        }

        protected void MarkOld()
        {
            _isNew = false;
            _isDirty = false;
            OnUnknownPropertyChanged();
        }

        protected void MarkDeleted()
        {
            _isDeleted = true;
            MarkDirty();
        }

        protected void MarkDirty()
        {
            _isDirty = true;
            OnUnknownPropertyChanged();
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        // Called from a property setter: the compiler passes the property name ("Name" from set_Name).
        protected void PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            ValidationRules.CheckRules(propertyName);
            _isDirty = true;
            OnPropertyChanged(propertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnUnknownPropertyChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        public void Delete()
        {
            if (_isChild)
                throw new NotSupportedException("Can not directly mark a child object for deletion - use its parent collection");
            MarkDeleted();
        }

        // Used by BusinessListBase when the child is removed from its list.
        internal void DeleteChild()
        {
            MarkDeleted();
        }

        public virtual T Save()
        {
            if (_isChild)
                throw new NotSupportedException("Can not directly save a child object");
            if (!IsValid && !IsDeleted)
                throw new ValidationException("Object is not valid and can not be saved");
            if (IsDirty)
                return (T)DataPortal.Update(this);
            return (T)this;
        }

        public virtual T Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream buffer = new MemoryStream())
            {
                formatter.Serialize(buffer, this);
                buffer.Position = 0;
                return (T)formatter.Deserialize(buffer);
            }
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            // The rule list is not serialized (it holds delegates): add the rules again.
            ValidationRules.SetTarget(this);
            AddBusinessRules();
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context) { }

        protected virtual void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }

        protected virtual void DataPortal_Insert()
        {
            throw new NotSupportedException("Invalid operation - insert not allowed");
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException("Invalid operation - update not allowed");
        }

        protected virtual void DataPortal_DeleteSelf()
        {
            throw new NotSupportedException("Invalid operation - delete not allowed");
        }

        void IEditableObject.PortalMarkNew() { MarkNew(); }
        void IEditableObject.PortalMarkOld() { MarkOld(); }

        public override bool Equals(object obj)
        {
            T other = obj as T;
            if (other == null)
                return false;
            return object.Equals(GetIdValue(), other.GetIdValue());
        }

        public override int GetHashCode()
        {
            object id = GetIdValue();
            return id == null ? 0 : id.GetHashCode();
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? string.Empty : id.ToString();
        }
    }

    [Serializable]
    public abstract class ReadOnlyBase<T> where T : ReadOnlyBase<T>
    {
        protected abstract object GetIdValue();

        // No authorization rules exist, so every property may be read.
        public bool CanReadProperty(bool throwOnFalse) { return true; }

        public override bool Equals(object obj)
        {
            T other = obj as T;
            if (other == null)
                return false;
            return object.Equals(GetIdValue(), other.GetIdValue());
        }

        public override int GetHashCode()
        {
            object id = GetIdValue();
            return id == null ? 0 : id.GetHashCode();
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? string.Empty : id.ToString();
        }
    }

    [Serializable]
    public abstract class CommandBase
    {
        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException("Invalid operation - execute not allowed");
        }
    }
}
