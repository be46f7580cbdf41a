/*
 * Holds the welcome window's filter settings as an Evolution filter and an OpId filter, which are
 * stored as XML. Load deserializes them through Serializer and falls back to LoadDefault when that
 * fails. ToXml writes the current state back. FlagWasFromDefault tells the caller, once, whether
 * the defaults were used. Within Evolution, the chosen period and the stored yyyyMMdd version
 * string drive the computed version id and the selected date.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Model.Helper;

namespace Model.WelcomeWindow
{
    [Serializable]
    public class WelcomeGlobalFilter
    {
        /// <summary>
        /// Only LoadDefault sets this; being private, it is never serialized, so a deserialized
        /// filter keeps false.
        /// </summary>
        private bool _wasDefault = false;

        public static WelcomeGlobalFilter LoadDefault()
        {
            // The nested Evolution initializer sets properties on the filter that the constructor
            // created. SelectedDate stores seven days before the current UTC date as a yyyyMMdd
            // string.
            return new WelcomeGlobalFilter()
            {
                Evolution =
                {
                    VersionPeriod = EvolutionFilter.VersionPeriodEnum.LastWeek,
                    SelectedDate = DateTime.UtcNow.AddDays(-7),
                    ConcentrationInterval = EvolutionFilter.ConcentrationEnum.Any
                },
                _wasDefault = true
            };
        }

        public static WelcomeGlobalFilter Load(string xml)
        {
            var r = Serializer.DeSerializeObjectFromXML<WelcomeGlobalFilter>(xml);

            // Null here means the XML was malformed, empty or not a filter, because Serializer
            // swallows the exception.
            if(r == null)
            {
                r = LoadDefault();
            }

            return r;
        }

        public string ToXml()
        {
            var xmlDoc = Serializer.SerializeObjectToXML(this);
            return xmlDoc.OuterXml;
        }

        public bool FlagWasFromDefault
        {
            get
            {
                // A read-once flag: the first read after LoadDefault returns true, and every later
                // read returns false.
                var defValue = _wasDefault;
                _wasDefault = false;
                return defValue;
            }
        }

        public WelcomeGlobalFilter()
        {
            // Both sub-filters exist from construction, so the LoadDefault initializer and
            // partially filled XML never meet a null member.
            Evolution = new EvolutionFilter();
            OpId = new OpIdFilter();
        }

        [XmlElement]
        public EvolutionFilter Evolution { get; set; }
        [XmlElement]
        public OpIdFilter OpId { get; set; }

        [Serializable]
        public class EvolutionFilter
        {
            [Serializable]
            public enum ConcentrationEnum
            {
                None,
                Increase,
                Decrease,
                Any
            }

            [Serializable]
            public enum VersionPeriodEnum
            {
                None,
                LastWeek,
                LastMonth,
                LastDataSourcing,
                FreeDate,
                // Other names of the same periods; the names above stay the ones written to XML.
                SinceLastWeek = LastWeek,
                SinceLastMonth = LastMonth,
                SinceCurrentDelivery = LastDataSourcing,
                SinceDeliveryDate = FreeDate
            }

            public string ComputedVersionId
            {
                get
                {
                    // Local time is used here, while LoadDefault uses UTC.
                    DateTime t = DateTime.Now;
                    switch (VersionPeriod)
                    {
                        case VersionPeriodEnum.FreeDate:
                            return SelectedVersion;
                        case VersionPeriodEnum.LastMonth:
                            t = t.AddMonths(-1);
                            break;
                        case VersionPeriodEnum.LastWeek:
                            t = t.AddDays(-7);
                            break;
                        case VersionPeriodEnum.LastDataSourcing:
                            // Any value without a case, such as None, falls through with today's
                            // date.
                            return null;
                    }
                    // Pads year, month and day to four, two and two digits, giving an
                    // eight-character yyyyMMdd string.
                    return String.Format("{0:0000}{1:00}{2:00}",
                        t.Year, t.Month, t.Day);
                }

            }

            [XmlElement]
            public int AlertCategory { get; set; }
            [XmlElement]
            public ConcentrationEnum ConcentrationInterval { get; set; }
            [XmlElement]
            public VersionPeriodEnum VersionPeriod { get; set; }
            [XmlElement]
            public string SelectedVersion { get; set; }
            /// <summary>
            /// As a public read-write property, XmlSerializer also writes this, and its setter
            /// rewrites SelectedVersion from the date when loading.
            /// </summary>
            public DateTime SelectedDate
            {
                get
                {
                    // Reading has a side effect: an empty version is first filled with today's
                    // local date. The first eight characters are then parsed as year, month and
                    // day, so a shorter or non-numeric string throws.
                    if (string.IsNullOrEmpty(SelectedVersion))
                        SelectedVersion = String.Format("{0:0000}{1:00}{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    return new DateTime(
                        Int32.Parse(SelectedVersion.Substring(0, 4)),
                        Int32.Parse(SelectedVersion.Substring(4, 2)),
                        Int32.Parse(SelectedVersion.Substring(6, 2))
                    );
                }
                set
                {
                    // Keeps only the date part; the time of day is dropped.
                    SelectedVersion = String.Format("{0:0000}{1:00}{2:00}", value.Year, value.Month, value.Day);
                }
            }
        }

        [Serializable]
        public class OpIdFilter
        {
            private string[] _opIdList;

            [XmlElement]
            public int? ManagingAuthority { get; set; }
            [XmlIgnore]
            public bool ManagingAuthoritySpecified { get { return this.ManagingAuthority != null; } }
            [XmlElement]
            public int? MemberState { get; set; }
            [XmlIgnore]
            public bool MemberStateSpecified { get { return this.MemberState != null; } }
            [XmlArrayItem("OpIdItem")]
            [XmlArray("OpIdList")]
            public string[] OpIdList
            {
                get { return _opIdList; }
                set
                {
                    // A null array stays null. Otherwise null and empty entries are removed on
                    // every assignment, so {"A", "", "B"} becomes {"A", "B"}.
                    if (value == null)
                    {
                        _opIdList = value;
                    }
                    else
                    {
                        _opIdList = value.Where(p => !String.IsNullOrEmpty(p)).ToArray();
                    }
                }
            }
        }
    }
}
