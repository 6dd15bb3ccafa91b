/*
 * Builds display strings for Address objects and holds a fixed, read-only list of country choices.
 * The public formatters check for null first. They then return the address's Name, or call a
 * shared private builder that picks a layout based on which of zip code, city, area, street and
 * number are filled in. That builder joins its pieces through a helper that drops blank parts and
 * the separators around them. Some layouts fetch localized words from the translation manager's
 * container instance for the current culture, so that instance must be available when they run.
 * The class keeps no mutable state, and the country list is built once with Hungary first.
 */
#nullable enable

using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers;

/// <summary>
/// Stateless static helper, so every method can be called from any screen without setup, apart from
/// needing the translation manager for the layouts that insert localized words.
/// </summary>
public static class AddressHelper
{
    /// <summary>
    /// Two-letter ISO 3166-1 code, equal to the code of the first entry in Countries.
    /// </summary>
    public const string HungaryCountryCodeISO3166_1 = "HU";

    /// <summary>
    /// Extension method giving the short label for an address: a non-blank Name replaces the
    /// address parts entirely, unlike the driver variant below, which shows both.
    /// </summary>
    public static string? GetUnifiedAddressStringFromAddress(this Address? address)
    {
        // A null address gives null rather than an empty string, so callers can tell that there is
        // nothing to show.
        if (address == null)
            return null;
        // Whitespace-only names count as missing, so an address named "  " falls through to the
        // composed address text.
        if (!string.IsNullOrWhiteSpace(address.Name))
            return address.Name;

        // The composed text may itself be null when the street, number, city and zip code are all
        // blank.
        return GetInnerUnifiedAddressString(address);
    }

    /// <summary>
    /// Shared builder behind the public formatters. The order of the checks matters: first locality
    /// missing, then street missing, then the full form where zip code beats area and area beats a
    /// plain city. The Name field is never read here, which is why each caller decides how to
    /// combine it.
    /// </summary>
    private static string? GetInnerUnifiedAddressString(Address? address)
    {
        // Repeats the null check because GetUnifiedAddressStringFromAddressForDriver calls this
        // method directly.
        if (address == null)
            return null;

        // With no city and no zip code there is no locality to show, so the result can only be the
        // street part or nothing.
        if (string.IsNullOrWhiteSpace(address.City) && string.IsNullOrWhiteSpace(address.ZipCode))
        {
            // Nothing usable is left, so null is returned instead of a lone space.
            if (string.IsNullOrWhiteSpace(address.Street) && string.IsNullOrWhiteSpace(address.Number))
                return null;
            else
            {
                // Plain interpolation with no blank filtering, so a missing street and number "5"
                // give " 5", and a street with no number keeps a trailing space.
                return $"{address.Street} {address.Number}";
            }
        }

        // A locality is known but the street and number are not, so translated placeholder words
        // fill both slots. For example, zip "1000" and city "Town" give "1000 Town, " followed by
        // the two translated words. Because of the earlier check, at least one of zip or city is
        // non-blank here, but the other may still print as empty.
        if (string.IsNullOrWhiteSpace(address.Street) && string.IsNullOrWhiteSpace(address.Number))
            return $"{address.ZipCode} {address.City}, {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressUnknownStreet")} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("AddressUnknownNumber")}";

        // Only one of the three branches below appends, so the builder ends up holding exactly one
        // joined string.
        var sb = new StringBuilder();
        // The zip-code layout puts the optional country before the zip and city. For example,
        // country "HU", zip "1000", city "Town", street "Main St" and number "5" give "HU 1000
        // Town, Main St 5". A blank country leaves the prefix out, giving "1000 Town, Main St 5".
        if (!string.IsNullOrWhiteSpace(address.ZipCode))
            sb.Append(CleanedJoin(", ", (string.IsNullOrWhiteSpace(address.Country) ? string.Empty : address.Country + " ") + address.ZipCode + " " + address.City, address.Street + " " + address.Number));
        else if (address.Area.HasValue)
        {
            // Used when there is no zip code but Area has a value. The area number is followed by
            // the translated "Area" word, then the city if there is one, then street and number.
            // For example, Area 5, no city, street "Main St" and number "7" give "5 " + the
            // translated word + ", Main St 7". The null city is mapped to "", so CleanedJoin drops
            // it along with its separator.
            sb.Append(CleanedJoin(", ", $"{address.Area} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Area")}", address.City ?? "", address.Street + " " + address.Number));
        }
        else
        {
            // Fallback when neither zip code nor area is set; by now the city is known to be
            // non-blank, so the result reads "City, Street Number".
            sb.Append(CleanedJoin(", ", address.City ?? "", address.Street + " " + address.Number));
        }

        // Any part that was not blank keeps its own spacing, since CleanedJoin filters blank
        // values but does not trim the values it keeps.
        return sb.ToString();
    }

    /// <summary>
    /// Same as GetUnifiedAddressStringFromAddress but the address is kept after the name
    /// </summary>
    public static string? GetUnifiedAddressStringFromAddressForDriver(Address? address)
    {
        // Same null contract as the other formatters: null in, null out.
        if (address == null)
            return null;

        // The address text is computed whether or not there is a name, so it can be shown after
        // the name.
        var innerUnifiedAddress = GetInnerUnifiedAddressString(address);

        // Without a name the result matches the plain address text, which may be null.
        if (string.IsNullOrWhiteSpace(address.Name))
            return innerUnifiedAddress;
        // A name with no usable address parts is returned alone, so no stray trailing space is
        // added.
        if (string.IsNullOrWhiteSpace(innerUnifiedAddress))
            return address.Name;

        // Name and address are joined by a single space with no separator, for example "Depot 1000
        // Town, Main St 5".
        return address.Name + " " + innerUnifiedAddress;
    }

    /// <summary>
    /// Simple "City, Country" label with no blank filtering.
    /// </summary>
    public static string? GetCityAndCountryString(Address? address)
    {
        // Null address gives null, matching the other formatters.
        if (address == null)
            return null;

        // A null City or Country concatenates as an empty string, so a missing country yields
        // "Town, " and both missing yield ", ".
        return address.City + ", " + address.Country;
    }
    /// <summary>
    /// Short label for the part of an address below the locality: the area, or else the city,
    /// followed by street and number.
    /// </summary>
    public static string? GetAreaAndStreetAndNumberString(Address? address)
    {
        // Null address gives null, matching the other formatters.
        if (address == null)
            return null;

        // Area is checked before City, so an address with both shows only the area number with the
        // translated "Area" word, for example "5 " + word + ", Main St 7". Neither branch filters
        // blanks, so missing parts leave their commas and spaces in place.
        if (address.Area.HasValue)
            return $"{address.Area} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Area")}, {address.Street} {address.Number}";
        else
            return $"{address.City}, {address.Street} {address.Number}";
    }

    /// <summary>
    /// Joins the non-blank values with the separator. Blank or whitespace-only values and the
    /// separators next to them are skipped, and a separator is written only after some value has
    /// been written and only when the next value is non-blank. Trace for [" ", "B", "C"]: index 0
    /// is skipped with no separator; index 1 writes "B" and then ", " because "C" follows; index 2
    /// writes "C", giving "B, C". Trace for ["A", " ", "B"]: "A" is written with no separator
    /// because the next value is blank; at index 1 a separator is written because "B" follows;
    /// result "A, B".
    /// </summary>
    private static string CleanedJoin(string separator, params string[] values)
    {
        // Local builder; nothing is shared between calls.
        var sb = new StringBuilder();
        // Stays true until the first non-blank value is written, which stops a leading separator
        // when the first values are blank.
        bool isSingleChar = true;
        // Every index is visited; blank entries still reach the look-ahead check below, which
        // places the separator for a later value.
        for (int i = 0; i < values.Length; i++)
        {
            // The value is appended as it is, so surrounding spaces inside a kept value, such as
            // "Main St " with no number, remain in the output.
            if (!string.IsNullOrWhiteSpace(values[i]))
            {
                // Values are appended in argument order, which decides the order of address parts
                // in every caller.
                sb.Append(values[i]);
                // Once a value has been written, later non-blank values are each preceded by a
                // separator.
                isSingleChar = false;
            }

            // ElementAtOrDefault returns null past the end of the array, and IsNullOrWhiteSpace
            // treats null as blank, so no separator is added after the last value. Looking ahead
            // instead of behind means the separator is only written when a value is sure to follow
            // it.
            if (!isSingleChar && !string.IsNullOrWhiteSpace(values.ElementAtOrDefault(i + 1)))
                sb.Append(separator);
        }

        // The string is taken before the builder is cleared, so clearing has no effect on the
        // returned value.
        var result = sb.ToString();
        // Empties the local builder just before it goes out of scope.
        sb.Clear();
        // An all-blank or empty input returns "" rather than null, so callers never receive null
        // from this helper.
        return result;
    }

    /// <summary>
    /// Collection of countries.
    /// 
    /// Item format is ISO 3166-1 code - Country name (original language) - Country name (English)
    /// </summary>
    public static readonly ReadOnlyCollection<CountryChooserItem> Countries = new ReadOnlyCollection<CountryChooserItem>(new[]
    {
        //First is Hungary, because of it's used mostly in project
        new CountryChooserItem("HU", "Magyarország", "Hungary"),
        new CountryChooserItem("AE", "دولة الإمارات العربيّة المتّحدة", "United Arab Emirates"),
        new CountryChooserItem("AF", "د افغانستان اسلامي دولتدولت اسلامی افغانستان, جمهوری اسلامی افغانستان", "Afghanistan"),
        new CountryChooserItem("AG", "Antigua and Barbuda", "Antigua and Barbuda"),
        new CountryChooserItem("AI", "Anguilla", "Anguilla"),
        new CountryChooserItem("AL", "Shqipëria", "Albania"),
        new CountryChooserItem("AM", "Հայաստան", "Armenia"),
        new CountryChooserItem("AO", "Angola", "Angola"),
        new CountryChooserItem("AQ", "Antarctica, Antártico, Antarctique, Антарктике", "Antarctica"),
        new CountryChooserItem("AR", "Argentina", "Argentina"),
        new CountryChooserItem("AS", "American Samoa", "American Samoa"),
        new CountryChooserItem("AT", "Österreich", "Austria"),
        new CountryChooserItem("AU", "Australia", "Australia"),
        new CountryChooserItem("AW", "Aruba", "Aruba"),
        new CountryChooserItem("AX", "Åland", "Aland Islands"),
        new CountryChooserItem("AZ", "Azərbaycan", "Azerbaijan"),
        new CountryChooserItem("BA", "Bosna i Hercegovina", "Bosnia and Herzegovina"),
        new CountryChooserItem("BB", "Barbados", "Barbados"),
        new CountryChooserItem("BD", "গণপ্রজাতন্ত্রী বাংলাদেশ", "Bangladesh"),
        new CountryChooserItem("BE", "België, Belgique, Belgien", "Belgium"),
        new CountryChooserItem("BF", "Burkina Faso", "Burkina Faso"),
        new CountryChooserItem("BG", "България", "Bulgaria"),
        new CountryChooserItem("BH", "البحرين", "Bahrain"),
        new CountryChooserItem("BI", "Burundi", "Burundi"),
        new CountryChooserItem("BJ", "Bénin", "Benin"),
        new CountryChooserItem("BL", "Saint-Barthélemy", "Saint-Barthélemy"),
        new CountryChooserItem("BM", "Bermuda", "Bermuda"),
        new CountryChooserItem("BN", "Brunei Darussalam", "Brunei Darussalam"),
        new CountryChooserItem("BO", "Bolivia, Bulibiya, Volívia, Wuliwya", "Bolivia"),
        new CountryChooserItem("BQ", "Caribisch Nederland", "Caribbean Netherlands"),
        new CountryChooserItem("BR", "Brasil", "Brazil"),
        new CountryChooserItem("BS", "Bahamas", "Bahamas"),
        new CountryChooserItem("BT", "འབྲུག་ཡུལ", "Bhutan"),
        new CountryChooserItem("BV", "Bouvetøya", "Bouvet Island"),
        new CountryChooserItem("BW", "Botswana", "Botswana"),
        new CountryChooserItem("BY", "Беларусь", "Belarus"),
        new CountryChooserItem("BZ", "Belize", "Belize"),
        new CountryChooserItem("CA", "Canada", "Canada"),
        new CountryChooserItem("CC", "Cocos (Keeling) Islands", "Cocos (Keeling) Islands"),
        new CountryChooserItem("CD", "République Démocratique du Congo", "Democratic Republic of the Congo (Congo-Kinshasa, former Zaire)"),
        new CountryChooserItem("CF", "République centrafricaine, Ködörösêse tî Bêafrîka", "Centrafrican Republic"),
        new CountryChooserItem("CG", "République du Congo", "Republic of the Congo (Congo-Brazzaville)"),
        new CountryChooserItem("CH", "Schweiz, Suisse, Svizzera, Svizra", "Switzerland"),
        new CountryChooserItem("CI", "Côte d'Ivoire", "Côte d'Ivoire"),
        new CountryChooserItem("CK", "Cook Islands, Kūki ʻĀirani", "Cook Islands"),
        new CountryChooserItem("CL", "Chile", "Chile"),
        new CountryChooserItem("CM", "Cameroun, Cameroon", "Cameroon"),
        new CountryChooserItem("CN", "中国", "China"),
        new CountryChooserItem("CO", "Colombia", "Colombia"),
        new CountryChooserItem("CR", "Costa Rica", "Costa Rica"),
        new CountryChooserItem("CU", "Cuba", "Cuba"),
        new CountryChooserItem("CV", "Cabo Verde", "Cabo Verde"),
        new CountryChooserItem("CW", "Curaçao", "Curaçao"),
        new CountryChooserItem("CX", "Christmas Island", "Christmas Island"),
        new CountryChooserItem("CY", "Κύπρος, Kibris", "Cyprus"),
        new CountryChooserItem("CZ", "Česká republika", "Czech Republic"),
        new CountryChooserItem("DE", "Deutschland", "Germany"),
        new CountryChooserItem("DJ", "Djibouti, جيبوتي, Jabuuti, Gabuutih", "Djibouti"),
        new CountryChooserItem("DK", "Danmark", "Denmark"),
        new CountryChooserItem("DM", "Dominica", "Dominica"),
        new CountryChooserItem("DO", "República Dominicana", "Dominican Republic"),
        new CountryChooserItem("DZ", "الجزائر", "Algeria"),
        new CountryChooserItem("EC", "Ecuador", "Ecuador"),
        new CountryChooserItem("EE", "Eesti", "Estonia"),
        new CountryChooserItem("EG", "مصر", "Egypt"),
        new CountryChooserItem("EH", "Sahara Occidental", "Western Sahara"),
        new CountryChooserItem("ER", "ኤርትራ, إرتريا, Eritrea", "Eritrea"),
        new CountryChooserItem("ES", "España", "Spain"),
        new CountryChooserItem("ET", "ኢትዮጵያ, Itoophiyaa", "Ethiopia"),
        new CountryChooserItem("FI", "Suomi", "Finland"),
        new CountryChooserItem("FJ", "Fiji", "Fiji"),
        new CountryChooserItem("FK", "Falkland Islands", "Falkland Islands"),
        new CountryChooserItem("FM", "Micronesia", "Micronesia (Federated States of)"),
        new CountryChooserItem("FO", "Føroyar, Færøerne", "Faroe Islands"),
        new CountryChooserItem("FR", "France", "France"),
        new CountryChooserItem("GA", "Gabon", "Gabon"),
        new CountryChooserItem("GB", "United Kingdom", "United Kingdom"),
        new CountryChooserItem("GD", "Grenada", "Grenada"),
        new CountryChooserItem("GE", "საქართველო", "Georgia"),
        new CountryChooserItem("GF", "Guyane française", "French Guiana"),
        new CountryChooserItem("GG", "Guernsey", "Guernsey"),
        new CountryChooserItem("GH", "Ghana", "Ghana"),
        new CountryChooserItem("GI", "Gibraltar", "Gibraltar"),
        new CountryChooserItem("GL", "Kalaallit Nunaat, Grønland", "Greenland"),
        new CountryChooserItem("GM", "The Gambia", "The Gambia"),
        new CountryChooserItem("GN", "Guinée", "Guinea"),
        new CountryChooserItem("GP", "Guadeloupe", "Guadeloupe"),
        new CountryChooserItem("GQ", "Guiena ecuatorial, Guinée équatoriale, Guiné Equatorial", "Equatorial Guinea"),
        new CountryChooserItem("GR", "Ελλάδα", "Greece"),
        new CountryChooserItem("GS", "South Georgia and the South Sandwich Islands", "South Georgia and the South Sandwich Islands"),
        new CountryChooserItem("GT", "Guatemala", "Guatemala"),
        new CountryChooserItem("GU", "Guam, Guåhån", "Guam"),
        new CountryChooserItem("GW", "Guiné-Bissau", "Guinea Bissau"),
        new CountryChooserItem("GY", "Guyana", "Guyana"),
        new CountryChooserItem("HK", "香港, Hong Kong", "Hong Kong (SAR of China)"),
        new CountryChooserItem("HM", "Heard Island and McDonald Islands", "Heard Island and McDonald Islands"),
        new CountryChooserItem("HN", "Honduras", "Honduras"),
        new CountryChooserItem("HR", "Hrvatska", "Croatia"),
        new CountryChooserItem("HT", "Haïti, Ayiti", "Haiti"),
        new CountryChooserItem("ID", "Indonesia", "Indonesia"),
        new CountryChooserItem("IE", "Ireland, Éire", "Ireland"),
        new CountryChooserItem("IL", "ישראל", "Israel"),
        new CountryChooserItem("IM", "Isle of Man", "Isle of Man"),
        new CountryChooserItem("IN", "भारत, India", "India"),
        new CountryChooserItem("IO", "British Indian Ocean Territory", "British Indian Ocean Territory"),
        new CountryChooserItem("IQ", "العراق, Iraq", "Iraq"),
        new CountryChooserItem("IR", "ایران", "Iran"),
        new CountryChooserItem("IS", "Ísland", "Iceland"),
        new CountryChooserItem("IT", "Italia", "Italy"),
        new CountryChooserItem("JE", "Jersey", "Jersey"),
        new CountryChooserItem("JM", "Jamaica", "Jamaica"),
        new CountryChooserItem("JO", "الأُرْدُن", "Jordan"),
        new CountryChooserItem("JP", "日本", "Japan"),
        new CountryChooserItem("KE", "Kenya", "Kenya"),
        new CountryChooserItem("KG", "Кыргызстан, Киргизия", "Kyrgyzstan"),
        new CountryChooserItem("KH", "កម្ពុជា ", "Cambodia"),
        new CountryChooserItem("KI", "Kiribati", "Kiribati"),
        new CountryChooserItem("KM", "ﺍﻟﻘﻤﺮي, Comores, Komori", "Comores"),
        new CountryChooserItem("KN", "Saint Kitts and Nevis", "Saint Kitts and Nevis"),
        new CountryChooserItem("KP", "북조선", "North Korea"),
        new CountryChooserItem("KR", "대한민국", "South Korea"),
        new CountryChooserItem("KW", "الكويت", "Kuwait"),
        new CountryChooserItem("KY", "Cayman Islands", "Cayman Islands"),
        new CountryChooserItem("KZ", "Қазақстан, Казахстан", "Kazakhstan"),
        new CountryChooserItem("LA", "ປະຊາຊົນລາວ", "Laos"),
        new CountryChooserItem("LB", "لبنان, Liban", "Lebanon"),
        new CountryChooserItem("LC", "Saint Lucia", "Saint Lucia"),
        new CountryChooserItem("LI", "Liechtenstein", "Liechtenstein"),
        new CountryChooserItem("LK", "ශ්\u200Dරී ලංකා, இலங்கை", "Sri Lanka"),
        new CountryChooserItem("LR", "Liberia", "Liberia"),
        new CountryChooserItem("LS", "Lesotho", "Lesotho"),
        new CountryChooserItem("LT", "Lietuva", "Lithuania"),
        new CountryChooserItem("LU", "Lëtzebuerg, Luxembourg, Luxemburg", "Luxembourg"),
        new CountryChooserItem("LV", "Latvija", "Latvia"),
        new CountryChooserItem("LY", "ليبيا", "Libya"),
        new CountryChooserItem("MA", "Maroc, ⵍⵎⵖⵔⵉⴱ, المغرب", "Morocco"),
        new CountryChooserItem("MC", "Monaco", "Monaco"),
        new CountryChooserItem("MD", "Moldova, Молдавия", "Moldova"),
        new CountryChooserItem("ME", "Crna Gora, Црна Гора", "Montenegro"),
        new CountryChooserItem("MF", "Saint-Martin", "Saint Martin (French part)"),
        new CountryChooserItem("MG", "Madagasikara, Madagascar", "Madagascar"),
        new CountryChooserItem("MH", "Marshall Islands", "Marshall Islands"),
        new CountryChooserItem("MK", "Македонија", "Macedonia (Former Yugoslav Republic of)"),
        new CountryChooserItem("ML", "Mali", "Mali"),
        new CountryChooserItem("MM", "မြန်မာ", "Myanmar"),
        new CountryChooserItem("MN", "Монгол Улс", "Mongolia"),
        new CountryChooserItem("MO", "澳門, Macau", "Macao (SAR of China)"),
        new CountryChooserItem("MP", "Northern Mariana Islands", "Northern Mariana Islands"),
        new CountryChooserItem("MQ", "Martinique", "Martinique"),
        new CountryChooserItem("MR", "موريتانيا, Mauritanie", "Mauritania"),
        new CountryChooserItem("MS", "Montserrat", "Montserrat"),
        new CountryChooserItem("MT", "Malta", "Malta"),
        new CountryChooserItem("MU", "Maurice, Mauritius", "Mauritius"),
        new CountryChooserItem("MV", "", "Maldives"),
        new CountryChooserItem("MW", "Malawi", "Malawi"),
        new CountryChooserItem("MX", "México", "Mexico"),
        new CountryChooserItem("MY", "", "Malaysia"),
        new CountryChooserItem("MZ", "Mozambique", "Mozambique"),
        new CountryChooserItem("NA", "Namibia", "Namibia"),
        new CountryChooserItem("NC", "Nouvelle-Calédonie", "New Caledonia"),
        new CountryChooserItem("NE", "Niger", "Niger"),
        new CountryChooserItem("NF", "Norfolk Island", "Norfolk Island"),
        new CountryChooserItem("NG", "Nigeria", "Nigeria"),
        new CountryChooserItem("NI", "Nicaragua", "Nicaragua"),
        new CountryChooserItem("NL", "Nederland", "The Netherlands"),
        new CountryChooserItem("NO", "Norge, Noreg", "Norway"),
        new CountryChooserItem("NP", "", "Nepal"),
        new CountryChooserItem("NR", "Nauru", "Nauru"),
        new CountryChooserItem("NU", "Niue", "Niue"),
        new CountryChooserItem("NZ", "New Zealand", "New Zealand"),
        new CountryChooserItem("OM", "سلطنة عُمان", "Oman"),
        new CountryChooserItem("PA", "Panama", "Panama"),
        new CountryChooserItem("PE", "Perú", "Peru"),
        new CountryChooserItem("PF", "Polynésie française", "French Polynesia"),
        new CountryChooserItem("PG", "Papua New Guinea", "Papua New Guinea"),
        new CountryChooserItem("PH", "Philippines", "Philippines"),
        new CountryChooserItem("PK", "پاکستان", "Pakistan"),
        new CountryChooserItem("PL", "Polska", "Poland"),
        new CountryChooserItem("PM", "Saint-Pierre-et-Miquelon", "Saint Pierre and Miquelon"),
        new CountryChooserItem("PN", "Pitcairn", "Pitcairn"),
        new CountryChooserItem("PR", "Puerto Rico", "Puerto Rico"),
        new CountryChooserItem("PS", "Palestinian Territory", "Palestinian Territory"),
        new CountryChooserItem("PT", "Portugal", "Portugal"),
        new CountryChooserItem("PW", "Palau", "Palau"),
        new CountryChooserItem("PY", "Paraguay", "Paraguay"),
        new CountryChooserItem("QA", "قطر", "Qatar"),
        new CountryChooserItem("RE", "La Réunion", "Reunion"),
        new CountryChooserItem("RO", "România", "Romania"),
        new CountryChooserItem("RS", "Србија", "Serbia"),
        new CountryChooserItem("RU", "Россия", "Russia"),
        new CountryChooserItem("RW", "Rwanda", "Rwanda"),
        new CountryChooserItem("SA", "السعودية", "Saudi Arabia"),
        new CountryChooserItem("SB", "Solomon Islands", "Solomon Islands"),
        new CountryChooserItem("SC", "Seychelles", "Seychelles"),
        new CountryChooserItem("SD", "السودان", "Sudan"),
        new CountryChooserItem("SE", "Sverige", "Sweden"),
        new CountryChooserItem("SG", "Singapore", "Singapore"),
        new CountryChooserItem("SH", "Saint Helena", "Saint Helena"),
        new CountryChooserItem("SI", "Slovenija", "Slovenia"),
        new CountryChooserItem("SJ", "Svalbard and Jan Mayen", "Svalbard and Jan Mayen"),
        new CountryChooserItem("SK", "Slovensko", "Slovakia"),
        new CountryChooserItem("SL", "Sierra Leone", "Sierra Leone"),
        new CountryChooserItem("SM", "San Marino", "San Marino"),
        new CountryChooserItem("SN", "Sénégal", "Sénégal"),
        new CountryChooserItem("SO", "Somalia, الصومال", "Somalia"),
        new CountryChooserItem("SR", "Suriname", "Suriname"),
        new CountryChooserItem("ST", "São Tomé e Príncipe", "São Tomé and Príncipe"),
        new CountryChooserItem("SS", "South Sudan", "South Sudan"),
        new CountryChooserItem("SV", "El Salvador", "El Salvador"),
        new CountryChooserItem("SX", "Sint Maarten", "Saint Martin (Dutch part)"),
        new CountryChooserItem("SY", "سوريا, Sūriyya", "Syria"),
        new CountryChooserItem("SZ", "Swaziland", "Swaziland"),
        new CountryChooserItem("TC", "Turks and Caicos Islands", "Turks and Caicos Islands"),
        new CountryChooserItem("TD", "Tchad, تشاد", "Chad"),
        new CountryChooserItem("TF", "Terres australes et antarctiques françaises", "French Southern and Antarctic Lands"),
        new CountryChooserItem("TG", "Togo", "Togo"),
        new CountryChooserItem("TH", "ประเทศไทย", "Thailand"),
        new CountryChooserItem("TJ", ", ", "Tajikistan"),
        new CountryChooserItem("TK", "Tokelau", "Tokelau"),
        new CountryChooserItem("TL", "Timor-Leste, Timor Lorosa'e", "Timor-Leste"),
        new CountryChooserItem("TM", "Türkmenistan", "Turkmenistan"),
        new CountryChooserItem("TN", "تونس, Tunisie", "Tunisia"),
        new CountryChooserItem("TO", "Tonga", "Tonga"),
        new CountryChooserItem("TR", "Türkiye", "Turkey"),
        new CountryChooserItem("TT", "Trinidad and Tobago", "Trinidad and Tobago"),
        new CountryChooserItem("TV", "Tuvalu", "Tuvalu"),
        new CountryChooserItem("TW", "Taiwan", "Taiwan"),
        new CountryChooserItem("TZ", "Tanzania", "Tanzania"),
        new CountryChooserItem("UA", "Україна", "Ukraine"),
        new CountryChooserItem("UG", "Uganda", "Uganda"),
        new CountryChooserItem("UM", "United States Minor Outlying Islands", "United States Minor Outlying Islands"),
        new CountryChooserItem("US", "United States of America", "United States of America"),
        new CountryChooserItem("UY", "Uruguay", "Uruguay"),
        new CountryChooserItem("UZ", "", "Uzbekistan"),
        new CountryChooserItem("VA", "Città del Vaticano", "City of the Vatican"),
        new CountryChooserItem("VC", "Saint Vincent and the Grenadines", "Saint Vincent and the Grenadines"),
        new CountryChooserItem("VE", "Venezuela", "Venezuela"),
        new CountryChooserItem("VG", "British Virgin Islands", "British Virgin Islands"),
        new CountryChooserItem("VI", "United States Virgin Islands", "United States Virgin Islands"),
        new CountryChooserItem("VN", "Việt Nam", "Vietnam"),
        new CountryChooserItem("VU", "Vanuatu", "Vanuatu"),
        new CountryChooserItem("WF", "Wallis-et-Futuna", "Wallis and Futuna"),
        new CountryChooserItem("WS", "Samoa", "Samoa"),
        new CountryChooserItem("YE", "اليَمَن", "Yemen"),
        new CountryChooserItem("YT", "Mayotte", "Mayotte"),
        new CountryChooserItem("ZA", "South Africa", "South Africa"),
        new CountryChooserItem("ZM", "Zambia", "Zambia"),
        new CountryChooserItem("ZW", "Zimbabwe", "Zimbabwe")

    });
}
