/*
 * Holds one insight as an immutable-after-construction record: display text, an optional action
 * and entity reference, numeric severity and confidence, and classification fields. All properties
 * are init-only, so values are fixed once the object initializer finishes.
 */
using System;
using System.Collections.Generic;

namespace SeldeTro.BusinessLogic
{
    public class Insight
    {
        /// <summary>
        /// Title and Body have no default, so an initializer that omits them leaves them null.
        /// </summary>
        public string Title { get; init;
        }

        public string Body {
            get;
            init;
        }

        public string? ActionLabel {
            get;
            init;
        }

        public string? ActionRoute {
            get;
            init;
        }

        public string? EntityPath {
            get;
            init;
        }

        public string? EntityId {
            get;
            init;
        }

        public double Severity {
            get;
            init;
        }

        public double Confidence {
            get;
            init;
        }

        /// <summary>
        /// Kind, Priority, Tone and AgeBand fall back to Review, 50, Neutral and Unknown when not
        /// set.
        /// </summary>
        public InsightKind Kind {
            get;
            init;
        } = InsightKind.Review;

        public int Priority {
            get;
            init;
        } = 50;

        public InsightTone Tone {
            get;
            init;
        } = InsightTone.Neutral;

        public AgeBand AgeBand {
            get;
            init;
        } = AgeBand.Unknown;

        /// <summary>
        /// Day has no default and stays DateTime.MinValue unless set.
        /// </summary>
        public DateTime Day {
            get;
            init;
        }

        /// <summary>
        /// Defaults to the clock reading at construction time.
        /// </summary>
        public DateTime CreatedAtUtc {
            get;
            init;
        } = DateTime.UtcNow;

        /// <summary>
        /// Each instance gets its own empty dictionary, and entries can still be added after
        /// construction.
        /// </summary>
        public Dictionary<string, string> Slots {
            get;
            init;
        } = new();

        public string? FingerprintPrefix {
            get;
            init;
        }
    }
}
