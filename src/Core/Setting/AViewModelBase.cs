/*
 * Base view model that raises PropertyChanged and, through a custom TypeDescriptionProvider, also
 * exposes a "<property>Changed" EventHandler event for every property. When a binder subscribes to
 * such an event through TypeDescriptor, ChangedEvent wraps the handler in a
 * PropertyChangedEventHandler that fires only for its own property. It records that wrapper in
 * _changedHandlers, so unsubscribing can find and detach the same wrapper. OnPropertyChangedExt
 * extends a change to every property that declares a dependency with ChangeDependOn.
 */
using ExtLib.PropertyChanged;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Core.Setting
{
    /// <summary>
    /// 設定視窗的 View Model 基底：屬性變更時通知繫結。
    /// </summary>
    [TypeDescriptionProvider(typeof(ChangedEventProvider))]
    public abstract class AViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 通知 name 變更，並通知所有標示 [ChangeDependOn(name)] 的屬性一併變更。
        /// </summary>
        protected void OnPropertyChangedExt(string name)
        {
            OnPropertyChanged(name);

            // Scans all public and non-public instance properties by reflection on every call. For
            // a property marked [ChangeDependOn("Price")], a change to Price raises
            // PropertyChanged twice, first for Price and then for that property.
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetCustomAttributes<ChangeDependOnAttribute>().Any(a => a.PropertyName == name))
                    OnPropertyChanged(property.Name);
            }
        }

        #region 「屬性+Changed」事件
        // Mono 的 WinForms 繫結不理會 INotifyPropertyChanged，只找名為「屬性名稱+Changed」的
        // EventHandler 事件來更新控制項。這裡替每個屬性補上這個事件，由 PropertyChanged 引發，
        // 讓 View Model 改值後控制項跟著更新。

        private readonly Dictionary<Tuple<string, Delegate>, PropertyChangedEventHandler> _changedHandlers =
            new Dictionary<Tuple<string, Delegate>, PropertyChangedEventHandler>();

        private class ChangedEventProvider : TypeDescriptionProvider
        {
            /// <summary>
            /// Chains to the provider for object, so properties and real events come from the
            /// default reflection-based descriptor and only the extra events are added here.
            /// </summary>
            public ChangedEventProvider()
                : base(TypeDescriptor.GetProvider(typeof(object)))
            { }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new ChangedEventDescriptor(base.GetTypeDescriptor(objectType, instance), objectType);
            }
        }

        private class ChangedEventDescriptor : CustomTypeDescriptor
        {
            private readonly Type _type;

            public ChangedEventDescriptor(ICustomTypeDescriptor parent, Type type)
                : base(parent)
            {
                _type = type;
            }

            public override EventDescriptorCollection GetEvents()
            {
                return AddChangedEvents(base.GetEvents());
            }

            public override EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return AddChangedEvents(base.GetEvents(attributes));
            }

            private EventDescriptorCollection AddChangedEvents(EventDescriptorCollection events)
            {
                List<EventDescriptor> all = events.Cast<EventDescriptor>().ToList();
                foreach (PropertyDescriptor property in GetProperties())
                {
                    // A property that already has a real event named "<property>Changed" keeps it;
                    // only the missing events are synthesised.
                    if (all.All(e => e.Name != property.Name + "Changed"))
                        all.Add(new ChangedEvent(_type, property.Name));
                }
                return new EventDescriptorCollection(all.ToArray());
            }
        }

        private class ChangedEvent : EventDescriptor
        {
            private readonly Type _type;
            private readonly string _property;

            /// <summary>
            /// The event is named after the property with "Changed" appended, and it carries no
            /// attributes.
            /// </summary>
            public ChangedEvent(Type type, string property)
                : base(property + "Changed", null)
            {
                _type = type;
                _property = property;
            }

            public override Type ComponentType { get { return _type; } }
            public override Type EventType { get { return typeof(EventHandler); } }
            public override bool IsMulticast { get { return true; } }

            public override void AddEventHandler(object component, Delegate value)
            {
                AViewModelBase model = (AViewModelBase)component;
                EventHandler handler = (EventHandler)value;
                // The relay turns any PropertyChanged for this property into an EventHandler call
                // with EventArgs.Empty, which matches the signature the binder subscribed with.
                PropertyChangedEventHandler relay = (s, e) =>
                {
                    if (e.PropertyName == _property)
                        handler(s, EventArgs.Empty);
                };
                // The dictionary is keyed by property name and the caller's delegate, because
                // RemoveEventHandler receives only that delegate and must recover the relay from
                // it. The lock keeps concurrent subscribe and unsubscribe calls from corrupting
                // the dictionary.
                lock (model._changedHandlers)
                    model._changedHandlers[Tuple.Create(_property, value)] = relay;
                model.PropertyChanged += relay;
            }

            public override void RemoveEventHandler(object component, Delegate value)
            {
                AViewModelBase model = (AViewModelBase)component;
                PropertyChangedEventHandler relay;
                lock (model._changedHandlers)
                {
                    Tuple<string, Delegate> key = Tuple.Create(_property, value);
                    // Unsubscribing a delegate that was never added, or was already removed, does
                    // nothing.
                    if (!model._changedHandlers.TryGetValue(key, out relay))
                        return;
                    model._changedHandlers.Remove(key);
                }
                // The relay is detached from PropertyChanged after the lock is released.
                model.PropertyChanged -= relay;
            }
        }
        #endregion
    }
}
