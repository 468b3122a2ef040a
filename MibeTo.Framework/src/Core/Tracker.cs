/*
 * Monitors one wine and turns a comparison value into a colour indicator. Once the tracker is
 * enabled and listening, each property change on the wine recomputes the indicator through
 * CalcIndicator. CalcIndicator compares the bottle count, the current year, or the wine's best or
 * consume year against CompareValue. ActivityChange is raised only when the tracker is enabled and
 * the colour actually changes, and deleting the wine resets the indicator to None. The setters are
 * internal and mark the object for update, and Write persists it only while TrackerBuilder has set
 * controlByBuilder.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Représente un tracker dans le cellier.
    /// </summary>
    public class Tracker : BaseObject
    {
        const int MERGE_PERCENT = 20;

        /// <summary>
        /// Uid of the attached wine, resolved lazily by the Wine getter. The initial value means
        /// that no wine is attached.
        /// </summary>
        private string m_wineUid = "0000";
        private bool m_active = true;
        private ushort m_value = 0;
        private TrackerType m_trackerType = TrackerType.Quantity;
        private Wine m_wine = null;
        /// <summary>
        /// Set only by TrackerBuilder around Save and Delete. Write throws while it is false.
        /// </summary>
        internal bool controlByBuilder = false;
        private IndicatorType m_indicator = IndicatorType.None;
        /// <summary>
        /// Prevents subscribing to the same wine's events twice.
        /// </summary>
        private bool listening = false;
        private bool m_hasError = false;


        internal Tracker()
            : base()
        {
            

        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Tracker; }
        }

        public event EventHandler EnabledChanged;

        private void FireEnabledChanged()
        {
            if (EnabledChanged != null)
                EnabledChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Controle si le monitoring pour ce tracker est activé.
        /// </summary>
        public bool Enabled
        {
            get { return m_active; }
        }

        /// <summary>
        /// Represente le type de tracker.
        /// </summary>
        public TrackerType TrackerType
        {
            get { return m_trackerType; }
        }

        /// <summary>
        /// Only marks the tracker for update. The indicator is recomputed on the next Track call or
        /// wine change.
        /// </summary>
        internal void SetTrackerType(TrackerType type)
        {
            if (m_trackerType != type)
            {
                m_trackerType = type;
                SetState(ObjectState.Update);
            }
        }

        /// <summary>
        /// Active ou desactive un tracker.
        /// </summary>
        /// <param name="value"></param>
        internal void SetEnabled(bool value)
        {
            // A real change subscribes to or unsubscribes from the wine, recomputes the indicator
            // (None when disabled), raises EnabledChanged and marks the tracker for update.
            // Setting the same value again does nothing.
            if (m_active != value)
            {
                m_active = value;

                // si on active, alors ajout du listener
                if (m_active) 
                    CreateListener();
                else 
                    RemoveListener();

                CalcIndicator();
                FireEnabledChanged();
                SetState(ObjectState.Update);
            }
        }

        /// <summary>
        /// Represente la valeur de comparaison du tracker.
        /// </summary>
        public ushort CompareValue
        {
            get { return m_value; }
        }

        /// <summary>
        /// Definie une nouvelle valeur de comparaison.
        /// </summary>
        /// <param name="value"></param>
        internal void SetCompareValue(ushort value)
        {
            if (m_value != value)
            {
                m_value = value;
                SetState(ObjectState.Update);
            }
        }

        /// <summary>
        /// Represente l'indicateur du tracker.
        /// </summary>
        public IndicatorType Indicator
        {
            get
            {
                return m_indicator;
            }
        }

        public event EventHandler ActivityChange;

        /// <summary>
        /// A disabled tracker keeps its indicator silently, and an unchanged colour raises nothing,
        /// so handlers see only real transitions.
        /// </summary>
        internal void FireActivityChange(IndicatorType indicator)
        {
            if (Enabled && m_indicator != indicator)
            {
                m_indicator = indicator;
                if (ActivityChange != null)
                    ActivityChange(this, EventArgs.Empty);
            }
        }

        internal void InternalBuilderCall()
        {
        }

        /// <summary>
        /// Represente le vin attaché a ce tracker.
        /// </summary>
        public Wine Wine
        {
            get
            {
                // Resolves the wine through the cellar on first access. If the lookup fails, the
                // uid is reset, so later calls return null without looking it up again.
                if (m_wineUid == "0000")
                    return null;
                if (m_wine == null)
                {
                    m_wine = (Wine)Cellar.Get(ObjectType.Wine, m_wineUid);
                    if (m_wine == null)
                    {
                        m_wineUid = "0000";
                    }
                }
                return m_wine;
            }
        }


        internal void SetWine(Wine w)
        {
            // The wine can be set only once, and a second call throws even with the same wine. The
            // wine must not be in New or Delete state, and its SystemUID is stored for later
            // lookup.
            if (w == null)
                throw new ArgumentNullException("wine");

            if (w.State == ObjectState.New || w.State == ObjectState.Delete)
                throw new ArgumentException("L'etat du vin ne doit pas etre New ou Delete");

            if (m_wineUid == "0000")
            {
                m_wineUid = w.SystemUID;
                m_wine = w;
            }
            else
            {
                throw new ArgumentException("Le vin est deja défini");
            }
        }

        internal override bool Write(BytesManager manager)
        {
            if (!controlByBuilder)
            {
                throw new Exception("Impossible d'appeler la méthode Write de l'objet Rack");
            }

            // Writes the base fields, the wine uid, the enabled flag, the compare value and the
            // type as one byte, then four zero bytes of padding. Load reads the fields in the same
            // order.
            base.Write(manager);

            manager.Write(m_wineUid);
            manager.Write(m_active);
            manager.Write(m_value);
            manager.Write((byte)m_trackerType);

            // Buffer.
            for (byte i = 0; i < 4; i++)
            {
                manager.Write((byte)0);
            }
            return true;
        }

        internal override bool Load(BytesManager manager)
        {
            base.Load(manager);
            m_wineUid = manager.GetString(4);
            m_active = manager.GetBool();
            m_value = manager.GetShort();
            m_trackerType = (TrackerType)manager.GetByte();

            return true;
        }

        public override ushort Length
        {
            // The added 4 matches the four padding bytes that Write appends after the fields.
            get { return (ushort)(base.Length + 8 + 4); }
        }


        internal void CreateListener()
        {
            // Does nothing when already subscribed. It also does nothing when no wine is attached,
            // and listening then stays false, so a later call can still subscribe.
            if (listening)
                return;

            if (Wine != null)
            {
                Wine.PropertyChanged += new PropertyChangedEventHandler(Wine_PropertyChanged);
                this.Wine.StateChange += new EventHandler(Wine_StateChange);
                listening = true;
            }
        }

        internal void RemoveListener()
        {
            if (!listening)
                return;

            if (Wine != null)
            {
                // Unsubscribing with new delegate instances works because delegates compare equal
                // by target and method.
                Wine.PropertyChanged -= new PropertyChangedEventHandler(Wine_PropertyChanged);
                this.Wine.StateChange -= new EventHandler(Wine_StateChange);
                listening = false;
            }
        }

        private void Wine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CalcIndicator();
        }

        private void CalcIndicator()
        {
            m_hasError = false;

            // si le tracker est desactiver.

            if (!Enabled)
            {
                // A disabled or deleted tracker gets None directly, without raising
                // ActivityChange.
                m_indicator = IndicatorType.None;
                return;
            }

            if (State == ObjectState.Delete)
            {
                m_indicator = IndicatorType.None;
                return;
            }

            // With no wine, the previous indicator is kept.
            if (!Enabled || Wine == null)
                return;

            int calcValue;

            if (m_trackerType == TrackerType.Quantity)
            {
                // Quantity counts the placed rack items, or uses the wine's Bottles value under
                // manual management. Example with CompareValue 3: three bottles or fewer give Red,
                // four give Orange, and five or more give Green.
                calcValue = Wine.RackItems.Count;
                if (Wine.ManualManagement) calcValue = Wine.Bottles;

                // quantite inferieur ou egal, rouge

                if (calcValue <= CompareValue)
                {
                    FireActivityChange(IndicatorType.Red);
                }
                else if (CompareValue > 0)
                {
                    if (calcValue - 1 == CompareValue)
                    {
                        FireActivityChange(IndicatorType.Orange);
                    }
                    else
                    {
                        FireActivityChange(IndicatorType.Green);
                    }
                }
                else
                {
                    // With CompareValue 0, this gives the same result as the branch above: one
                    // bottle is Orange, and more is Green.
                    if (calcValue == 1)
                    {
                        FireActivityChange(IndicatorType.Orange);
                    }
                    else
                    {
                        FireActivityChange(IndicatorType.Green);
                    }
                }
            }
            else if (m_trackerType == TrackerType.Date)
            {
                // Date compares the current year with CompareValue. The result is Red once the
                // current year has reached it, Orange when CompareValue is exactly one year ahead,
                // and Green when it is further ahead.
                ushort min = CompareValue;
                ushort supp = Convert.ToUInt16(DateTime.Now.Year);
                int diff = supp - min;

                if (diff == 0 || diff > 0)
                    FireActivityChange(IndicatorType.Red);
                else if (diff == -1)
                    FireActivityChange(IndicatorType.Orange);
                else
                    FireActivityChange(IndicatorType.Green);
            }
            else if (m_trackerType == TrackerType.BestYear || m_trackerType == TrackerType.ConsumeYear)
            {
                ushort min = 0; 

                if (m_trackerType == TrackerType.BestYear)
                {
                    min = Wine.BestMin;
                }
                else if (m_trackerType == TrackerType.ConsumeYear)
                {
                    min = Wine.ConsumeMin;
                }

                ushort supp = CompareValue;

                // A CompareValue of 9999 is replaced by the current year.
                if (supp == 9999) 
                    supp = Convert.ToUInt16(DateTime.Now.Year);

                // The result is Red when the reference year has reached the wine's minimum year,
                // Orange when the minimum is one year later (diff -1), and Green otherwise.
                int diff = supp - min;

                if (diff == 0 || diff > 0)
                    FireActivityChange(IndicatorType.Red);
                else if (diff == -1)
                    FireActivityChange(IndicatorType.Orange);
                else
                    FireActivityChange(IndicatorType.Green);
            }
        }

        /// <summary>
        /// Public entry point for recomputing the indicator. TrackerBuilder.Save and
        /// TrackerCollection call it after saving or loading.
        /// </summary>
        public void Track()
        {
            CalcIndicator();
        }

        public bool HasError
        {
            get { return m_hasError; }
        }

        /// <summary>
        /// When the wine is deleted, the indicator becomes None and ActivityChange is raised
        /// directly, bypassing the Enabled check of FireActivityChange. Nothing changes when no
        /// handler is attached.
        /// </summary>
        void Wine_StateChange(object sender, EventArgs e)
        {
            if (Wine != null)
            {
                if (Wine.State == ObjectState.Delete)
                {
                    if (ActivityChange != null) 
                    {
                        m_indicator = IndicatorType.None;
                        ActivityChange(this, EventArgs.Empty);
                    }
                }
                
            }
        }
    }
}
