using System;
using System.Linq;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProgressIndication
{
    /// <summary>
    ///     Progress indikátor devizet leíró absztrakt osztály, mely
    ///     biztosítja, hogy a szolgáltatásoknak legyen egy rendszerszintű
    ///     státusz üzenetüzenetküldő csatornájuk, kliens irányába.
    /// </summary>
    [Serializable]
    public class
        ProgressIndicator
    {
        /// <summary>
        ///     <see cref="ProgressIndicator.CurrentLevel" /> getter/setter
        ///     visszatéréséhez használt private backing-field.
        /// </summary>
        private int _currentLevel;

        /// <summary>
        ///     A Progress indikátor interfész által elérhető eljárási szintek
        ///     sorozata.
        /// </summary>
        public ProgressLevel[] ProgressLevels { get; }

        /// <summary>
        ///     Az Progress indikátor interfész által elérhető eljárási szintek
        ///     száma.
        /// </summary>
        public
            int
            LevelCount => ProgressLevels.Length;

        /// <summary>
        ///     A logikai eljárásban jelenleg elért szint. Egy tól
        ///     'LevelCount-1'-ig vehet fel értéket <see cref="ProgressLevels" />.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     Hiba, ha megpróbálunk beállítani vagy lekérdezni egy olyan
        ///     szintet, amelyik nem létezik vagy nem érhető  el
        /// </exception>
        public
            int
            CurrentLevel
        {
            // The value is 0 on construction, so a new indicator starts on the first level.
            get { return _currentLevel; }
            set
            {
                // Valid levels are 0 through Length - 1. For two levels that means 0 or 1, and 2
                // throws.
                if ( value < 0 || value >= ProgressLevels.Length )
                {
                    throw new ArgumentOutOfRangeException
                        ( nameof(value)
                          , string.Format
                                ( "A megadott folyamat szintnek a [0..{0}]"
                                  + " tartományban kell lennie."
                                  , ProgressLevels.Length - 1
                                ) );
                }

                // The value is stored only after the range check, so an invalid value leaves the
                // previous level unchanged.
                _currentLevel = value;
            }
        }

        /// <summary>
        ///     A Progress indicatort inicializáló konstruktor metódus a
        ///     folyamat szint számában.
        /// </summary>
        /// <param name="levelCount">
        ///     A folyamatszintek száma. Legalább egy eljárásszintet kell
        ///     kialakítani.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     Hiba, ha megpróbálunk legalább egy eljárásszintnél kevesebbet
        ///     megadni.
        /// </exception>
        public ProgressIndicator
            ( int levelCount )
        {
            // Zero or negative counts are rejected, so ProgressLevels is never empty and level 0
            // always exists.
            if ( levelCount < 1 )
            {
                throw new ArgumentOutOfRangeException
                    ( nameof(levelCount)
                      , "A megadott folyamat szint számnak 0-nál nagyobbnak kell lennie." );
            }

            // Each level gets its own instance. With levelCount = 3, this creates three
            // independent ProgressLevel objects starting at 0/0.
            ProgressLevels
                = Enumerable.Range ( 0 , levelCount )
                            .Select ( i => new ProgressLevel() )
                            .ToArray();
        }
    }
}
