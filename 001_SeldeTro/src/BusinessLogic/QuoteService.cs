/*
 * Hands out motivational quotes chosen at random from a fixed in-memory array, each one a small
 * read-only struct holding the text and an optional author. The public method draws an index,
 * shifts it when it matches the previous pick, records it and returns that entry. The random
 * generator and the record of the previous pick are shared by every caller, so both are read and
 * written only inside one lock.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Picks a motivational quote from a fixed set; every call returns a fresh random
    /// quote drawn from that set.
    /// </summary>
    public static class QuoteService
    {
        /// <summary>
        /// One quote. <c>source</c> is the author, empty when the entry has none.
        /// </summary>
        public readonly struct Quote
        {
            private readonly string _msg;
            private readonly string _source;

            /// <summary>
            /// When the author argument is left out, the source defaults to an empty string rather
            /// than null, so callers can test for an author with a plain length or emptiness check.
            /// </summary>
            public Quote(string msg, string source = "")
            {
                _msg = msg;
                _source = source;
            }

            public string msg => _msg;
            public string source => _source;
        }

        /// <summary>
        /// A single shared generator seeded once; System.Random is not safe for concurrent use,
        /// which is one reason every draw happens under the lock below.
        /// </summary>
        private static readonly Random _rng = new Random();
        private static readonly object _lock = new object();
        /// <summary>
        /// Minus one marks "no pick yet": Next never returns a negative index, so the first call is
        /// never shifted.
        /// </summary>
        private static int _lastIndex = -1;

        /// <summary>
        /// Entries without a second argument get an empty source; order here only matters for which
        /// entry follows another when the repeat check below shifts an index.
        /// </summary>
        private static readonly Quote[] _quotes = new Quote[]
        {
        new Quote("The secret of getting ahead is getting started.", "Mark Twain"),
        new Quote("It always seems impossible until it's done.", "Nelson Mandela"),
        new Quote("Don't watch the clock; do what it does. Keep going.", "Sam Levenson"),
        new Quote("Well done is better than well said.", "Benjamin Franklin"),
        new Quote("Your time is limited, so don't waste it living someone else's life."),
        new Quote("If you spend too much time thinking about a thing, you'll never get it done."),
        new Quote("The bad thing about procrastination is that you have to worry about it. But if you don't do it, then that's even worse."),
        new Quote("Stop thinking about what if it doesn't work. Start thinking about what if it does."),
        new Quote("Don't think about how many miles you have left to go. Think about how many steps you can take to get there.", "Anaita Gokhale"),
        new Quote("If you lie, please make it good so that we will be deceived the time being.", "Ema Cauchy"),
        new Quote("God helps us in solving our problems. Irrespective of how tough our situations are. He is the all knowing, all understanding and all solving god."),
        new Quote("Limitations live only in our minds but if we use our imagination, our possibilities become limitless.", "George Uzo"),
        new Quote("You know the purpose of Valentine cards is to make chocolate companies, florists and restaurants rich instead of you."),
        new Quote("May your love never fail, no matter how many times it does."),
        new Quote("Do every job with zeal and enthusiasm, even the simplest one.", "Napoleon Hill"),
        new Quote("Live with no excuses and travel with no regret, because it's part of the refining process.", "Oscar Auliq-Ice"),
        new Quote("Shallow men believe in luck. Strong men believe in cause and effect.", "Ralph Waldo Emerson"),
        new Quote("When writing a computer program, never make excuses and blame problems on the computer. A good programmer is never late. He just has to learn to program better.", "Jeff Duntemann"),
        new Quote("Credit where it is due; never before was an engineer better called an ingénieur.", "Brough Turner"),
        new Quote("A quitter never wins and a winner never quits. A quitter never wins, but those who never win have never learned that a winner never quits.", "Napoleon Hill"),
        new Quote("I only think about what I know. It don't bother me none what I don't know.", "Chico Marx"),
        new Quote("Experience is a hard teacher, because she gives the test first, the lesson afterwards.", "Vernon Sanders Law"),
        new Quote("Since the dinosaurs ate vegetables, they didn't have hardening of the arteries. QED: Eat your vegetables and you'll still be alive when the rest of us are fossils.", "Scott Adams"),
        new Quote("Software and cathedrals are much the same -- first we build them, then we pray.", "Samuel T. Redwine, Jr"),
        new Quote("They told me that building a large application was like eating an entire elephant. Yeah, one bite at a time, and look how much I've eaten! Call me when you finish the elephant!", "Stuart Smith"),
        new Quote("So we beat on, boats against the current, borne back ceaselessly into the past.", "F. Scott Fitzgerald"),
        new Quote("No darkness, no daylight. Living is no different than dying.", "Jim Morrison"),
        new Quote("The question of whether computers can think is like the question of whether submarines can swim.", "Edsger W. Dijkstra"),
        new Quote("By perseverance, the snail reached the ark.", "Charles Spurgeon"),
};
        /// <summary>
        /// Return a fresh random quote, never repeating the immediately previous
        /// pick.
        /// </summary>
        public static Quote GetRandomQuote()
        {
            
            // Holding the lock keeps the draw, the comparison with the previous pick and the
            // update of that pick together, so two callers cannot both read the same previous
            // index and then return the same quote.
            lock (_lock)
            {
                var list = _quotes;
                if (list.Length == 0) return default;
                if (list.Length == 1) return _quotes[0];

                // random pick; nudge off the previous index to avoid an immediate repeat
                int idx = _rng.Next(list.Length);
                // Moving to the next index, wrapping at the end, guarantees a different entry; for
                // example, with 29 entries and a previous pick of 28, a draw of 28 becomes (28 +
                // 1) % 29 = 0. The entry just after the previous pick is reachable by two draws,
                // so it comes up twice as often as the others.
                if (idx == _lastIndex) idx = (idx + 1) % list.Length;

                // The index is stored after the shift, so the next call compares against the quote
                // actually returned.
                _lastIndex = idx;
                return _quotes[idx];
            }
        }
    }
}
