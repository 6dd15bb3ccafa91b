using System;
using QuateRen.PelraNex.ServiceData.DTOs.Accounting;

namespace QuateRen.PelraNex.ServiceData.DTOs.ProgressIndication
{
    /// <summary>
    ///     Speciális <see cref="ProgressIndicator" /> eljárás interfész, mely az 
    ///     elszámolási eljáráshoz szükséges, két eljárás szintet tartalmaz:
    ///     <list type="numbered">
    ///         <item>
    ///             <description>
    ///                 <see cref="Preparation" />: Adatok összeállítása elszámoláshoz.
    ///             </description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 <see cref="Generation" />: Az elszámoló számlák elkészítése és
    ///                 nyomtatása, postázása.
    ///             </description>
    ///         </item>
    ///     </list>
    /// </summary>
    [Serializable]
    public class AccountingProgressIndicator : ProgressIndicator
    {

        /// <summary>
        ///     Az eljárás preparációs szintjének sorszáma, mely a 
        ///     <see cref="ProgressIndicator.ProgressLevels" /> tömb azon eleme,
        ///     amely megmondja hogy éppen melyik eljárási szinten van az aktuális
        ///     elszámolási eljárás
        /// </summary>
        public const int PreparationLevel = 0;

        /// <summary>
        ///     Az eljárás generálási szintjének sorszáma, mely a 
        ///     <see cref="ProgressIndicator.ProgressLevels" /> tömb azon eleme,
        ///     amely megmondja hogy éppen melyik eljárási szinten van az aktuális
        ///     elszámolási eljárás 
        /// </summary>
        public const int GenerationLevel = 1;

        /// <summary>
        /// Az "elszámolási progress indikátorban" is meg kell maradnia 
        /// a kettő kompatibilitásnak <see cref="PreparationLevel"/> és <see cref="GenerationLevel"/>
        /// miatt
        /// </summary>
        const int AvailableLevelCount = 2;

        /// <summary>
        ///     Elszámolási eljárás progress indicator konstruktora, mely paraméter nélkül
        ///     létrehozza a <see cref="AccountingProgressIndicator.Preparation" /> és
        ///     a <see cref="AccountingProgressIndicator.Generation" /> folyamatszinteket.
        /// </summary>
        public AccountingProgressIndicator ()
            : base(AvailableLevelCount)
        {
        }

        /// <summary>
        ///     Az eljárás preparácios szintje.
        /// </summary>
        public ProgressLevel Preparation
        {
            // This always returns the same ProgressLevel instance from the array. Changes to its
            // Current and Total therefore persist and can be seen by readers.
            get { return ProgressLevels[PreparationLevel]; }
        }

        /// <summary>
        ///     Az eljárás generáló szintje.
        /// </summary>
        public ProgressLevel Generation
        {
            // Index 1 is valid only because the constructor builds exactly AvailableLevelCount = 2
            // levels.
            get { return ProgressLevels[GenerationLevel]; }
        }
        /// <summary>
        /// This stays null until the accounting run sets its result.
        /// </summary>
        public PrepareAccountingResponse Result { get; set; }

        /// <summary>
        ///     Az elszámolási eljárás enum-ként is megadható lépcsőinek <see cref="PreparationLevel"/> és
        ///     <see cref="GenerationLevel"/> lépcsők beálltás jelző metódusok,
        ///     hogy enum-ként is léptethető legyen az eljárás szint <see cref="CurrentLevel"/>.
        /// </summary>
        public void EnterPreperationLevel () => CurrentLevel = PreparationLevel;

        /// <inheritdoc cref="EnterPreperationLevel"/>
        public void EnterGenerationLevel () => CurrentLevel = GenerationLevel;
    }
}
