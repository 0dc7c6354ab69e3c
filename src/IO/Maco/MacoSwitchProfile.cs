/*
 * Holds one switch profile's settings as change-notifying properties for bindings: integer
 * function, LED, advanced-function and sequence-override values, two flags, an optional sequence,
 * an LED color and a fixed set of four actions. MEF exports it as IMacoSwitchProfile with a
 * non-shared policy, so each import gets its own instance with its own action list. Every setter
 * stores the value and calls SendPropertyChanged only when the new value differs from the stored
 * one, so assigning an equal value raises nothing. No setter checks ranges; whatever integer or
 * short is given is kept as is.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Lorsalix.App.Common;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    [Export(typeof(IMacoSwitchProfile))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MacoSwitchProfile : BasePropertyAwareObject, IMacoSwitchProfile
    {
        /// <summary>
        /// Number of actions the constructor creates; Actions starts with exactly this many
        /// entries, at indexes 0 to 3.
        /// </summary>
        public const int ActionCount = 4;

        private int _FunctionType;
        private int _LedBrightness;
        private int _LedMode;
        private int _AdvancedFunction;
        private int _SequenceOverrideTime;
        private int _SequenceOverrideMode;
        private bool _IsPresenceSensor;
        private bool _IsInverted;
        private IMacoSequence _ProfileSequence;
        private IList<IMacoAction> _Actions;
        /// <summary>
        /// _LEDMode and _LEDColor are separate fields from _LedMode; setting LEDMode leaves LedMode
        /// unchanged, and each raises its own notification.
        /// </summary>
        private int _LEDMode;
        private short _LEDColor;

        /// <summary>
        /// MEF builds the part through this parameterless constructor, which fills the list before
        /// any caller can read Actions.
        /// </summary>
        [ImportingConstructor]
        public MacoSwitchProfile()
        {
            _Actions = new List<IMacoAction>();

            for (int i = 0; i < ActionCount; i++)
            {
                // Each slot gets a fresh MacoAction, so no two slots share an instance.
                _Actions.Add(new MacoAction());
            }
        }

        /// <summary>
        /// Starts at 0 like every int field here, since the constructor sets none of them.
        /// </summary>
        public int FunctionType 
        { 
            get
            {
                return _FunctionType;
            }
            set
            {
                if (_FunctionType != value)
                {
                    _FunctionType = value;
                    SendPropertyChanged(() => FunctionType);
                }
            }
        }

        public int LedBrightness 
        {
            get
            {
                return _LedBrightness;
            }
            set
            {
                if (_LedBrightness != value)
                {
                    _LedBrightness = value;
                    SendPropertyChanged(() => LedBrightness);
                }
            }
        }

        public int LedMode 
        {
            get
            {
                return _LedMode;
            }
            set
            {
                if (_LedMode != value)
                {
                    _LedMode = value;
                    SendPropertyChanged(() => LedMode);
                }
            }
        }

        public int AdvancedFunction 
        {
            get
            {
                return _AdvancedFunction;
            }
            set
            {
                if (_AdvancedFunction != value)
                {
                    _AdvancedFunction = value;
                    SendPropertyChanged(() => AdvancedFunction);
                }
            }
        }

        public int SequenceOverrideTime 
        {
            get
            {
                return _SequenceOverrideTime;
            }
            set
            {
                if (_SequenceOverrideTime != value)
                {
                    _SequenceOverrideTime = value;
                    SendPropertyChanged(() => SequenceOverrideTime);
                }
            }
        }

        public int SequenceOverrideMode 
        {
            get
            {
                return _SequenceOverrideMode;
            }
            set
            {
                if (_SequenceOverrideMode != value)
                {
                    _SequenceOverrideMode = value;
                    SendPropertyChanged(() => SequenceOverrideMode);
                }
            }
        }

        public bool IsPresenceSensor 
        {
            get
            {
                return _IsPresenceSensor;
            }
            set
            {
                if (_IsPresenceSensor != value)
                {
                    _IsPresenceSensor = value;
                    SendPropertyChanged(() => IsPresenceSensor);
                }
            }
        }

        public bool IsInverted 
        {
            get
            {
                return _IsInverted;
            }
            set
            {
                if (_IsInverted != value)
                {
                    _IsInverted = value;
                    SendPropertyChanged(() => IsInverted);
                }
            }
        }

        public IMacoSequence ProfileSequence 
        {
            get
            {
                return _ProfileSequence;
            }
            set
            {
                // The comparison on an interface type is by reference, so assigning a different
                // sequence object with equal contents still raises the notification, and null is
                // an accepted value.
                if (_ProfileSequence != value)
                {
                    _ProfileSequence = value;
                    SendPropertyChanged(() => ProfileSequence);
                }
            }
        }
        
        /// <summary>
        /// The list object is handed out as is; callers can change its entries or count through it,
        /// and such changes raise no notification because only replacing the list goes through the
        /// setter.
        /// </summary>
        public IList<IMacoAction> Actions 
        {
            get
            {
                return _Actions;
            }
            // Only this class or a subclass can replace the list.
            protected set
            {
                if (_Actions != value)
                {
                    _Actions = value;
                    SendPropertyChanged(() => Actions);
                }
            }
        }
        
        public int LEDMode 
        {
            get
            {
                return _LEDMode;
            }
            set
            {
                if (_LEDMode != value)
                {
                    _LEDMode = value;
                    SendPropertyChanged(() => LEDMode);
                }
            }
        }

        public short LEDColor 
        {
            get
            {
                return _LEDColor;
            }
            set
            {
                if (_LEDColor != value)
                {
                    _LEDColor = value;
                    SendPropertyChanged(() => LEDColor);
                }
            }
        }
    }    
}
