/*
 * Pairs a filter setting with an optional override string so that lists of these entries can be
 * sorted by path text. FilterPath returns the override once one is assigned, otherwise the
 * setting's sFilter, and CompareTo orders entries by comparing those strings.
 */
using PRIDAZO.AlnoRo.Library;
using System;
using System.Collections.Generic;

namespace PRIDAZO.AlnoRo.Library
{
    //Filepath Filter Class. Make sorting possible in List
    public class FilePathFilterClass : IComparable
    {
        public MLWFundamentalFSClass.FilterSetting filterInfo;
        public string filterString;
       
        public string FilterPath
        {
            get
            {
                if (filterString == null)
                {
                    return filterInfo.sFilter;
                }
                else
                {
                    return filterString;
                }
            }

            set
            {
                filterString = value;
            }
        }

        public int CompareTo(object obj)
        {
            // A null argument sorts before this entry.
            if (obj == null) return 1;

            FilePathFilterClass otherFilePath = obj as FilePathFilterClass;
            if (otherFilePath != null)
            {
                // Uses the string's own culture-aware ordering of the two effective paths.
                return this.FilterPath.CompareTo(otherFilePath.FilterPath);
            }
            else
            {
                throw new ArgumentException("Object is not a FilePathFilterClass");
            }
        }
    }
}
