/*
 * Splits a URI's query string into a dictionary from parameter name to value. A null URI throws,
 * and an empty query gives an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Extensions
{
    public static class UriExtension
    {
        public static Dictionary<string, string> DecodeQueryParameters(this Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");

            if (uri.Query.Length == 0)
                return new Dictionary<string, string>();

            // The query is split on "&" and ";". Values are taken as they appear in Query, without
            // unescaping. For example, "?a=1&b=x=y;a=2;c" gives a="1,2", b="x=y" and c="":
            // repeated names are joined with commas, and extra "=" stay in the value.
            return uri.Query.TrimStart('?')
                .Split(new [] {
                        '&', ';'
                }, StringSplitOptions.RemoveEmptyEntries).Select(parameter => parameter.Split('=', StringSplitOptions.RemoveEmptyEntries)).GroupBy(parts => parts[0], parts => parts.Length > 2 ? string.Join("=", parts, 1, parts.Length - 1) : (parts.Length > 1 ? parts[1] : "")).ToDictionary(grouping => grouping.Key, grouping => string.Join(",", grouping));
        }
    }
}
