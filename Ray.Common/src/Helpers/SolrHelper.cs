/*
 * Turns a comma-separated id list into a space-separated Solr term list with descending boosts, so
 * earlier ids rank higher.
 */
using System;
using System.Linq;

namespace Ray.Common.Helpers
{
    public static class SolrHelper
    {
        /// <summary>
        /// from and take page through the ids before boosting. For "5,8,9" with defaults the result
        /// is "5^3 8^2 9^1 " with a trailing space; with from=1, take=1 it is "8^1 ". A single id
        /// without a comma, or null, is returned unchanged and unboosted, and a from past the end
        /// yields an empty string.
        /// </summary>
        public static string BuildIdsForSolrQuery(this string ids,int from=0, int take=0)
        {
            string uniqueNodes = string.Empty;
            if (ids?.Contains(",") == true)
            {
                int count = 0;
                var array = ids.Split(',');
                if (take!=0)
                {
                    if (from!=0)
                    {
                        array = array.Skip(from).Take(take).ToArray();
                    }
                    else
                    {
                        array = array.Take(take).ToArray();
                    }
                }
                else if (from!=0)
                {
                    array = array.Skip(from).ToArray();
                }
                var length = array.Length;
                for (int i = 0; i <= array.Length - 1; i++)
                {                    
                    uniqueNodes = uniqueNodes + array[i] + "^" + (length - count).ToString() + " ";
                    count++;
                }
            }
            else
            {
                uniqueNodes = ids;
            }
            return uniqueNodes;
        }
    }
}
