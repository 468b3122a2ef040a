/*
 * Collects the names of people entered in tasting notes. The text is split on commas and
 * semicolons, and each piece is trimmed. Empty pieces and names already listed are dropped, so the
 * result keeps first-seen order with no duplicates. GetAllPeople walks every note of every wine in
 * a cellar. ParsePeople does the same for one string and returns an empty collection for null.
 */
using System;
using System.Collections.Specialized;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Layer
{
    /// <summary>
    /// Usine à personne - Pour extraire les personnes qui ont été avec
    /// </summary> 
    public class PeopleFactory
    {                                
        /// <summary>
        /// Collection id passed to Cellar.GetCollection. Every item in that collection is cast to
        /// Wine.
        /// </summary>
        private const ushort WINE_COLLECTION = 10;

        /// <summary>
        /// Permet de récupèrer une collection de personnes
        /// </summary> 
        /// <param name="cellar"></param>
        /// <returns></returns>
        public static StringCollection GetAllPeople(Cellar cellar)
        {
            if (cellar == null) throw new ArgumentNullException("cellar");
            
            StringCollection list = new StringCollection();
            MibeTo.Framework.Core.ObjectCollection wines = cellar.GetCollection(WINE_COLLECTION);

            for (int i = 0; i < wines.Count; i++)
            {
                Wine wine = (Wine)wines[i];

                for (int j = 0; j < wine.Notes.Count; j++)
                {
                    Note note = (Note)wine.Notes[j];    
                    
                    if (note.TastingWith.Trim() != string.Empty)
                    {

                        // For example, "A, B;;A" yields A and B. The empty piece between the two
                        // semicolons and the repeated A are skipped.
                        String[] split = note.TastingWith.Split(',',';');                        

                        for (int s = 0; s  < split.Length; s++)
                        {
                            if (split[s].Trim() != string.Empty && !list.Contains(split[s].Trim()))
                                list.Add(split[s].Trim());
                        }                        
                    }
                }                
            }

            return list;
        }

        public static StringCollection ParsePeople(string people)
        {
            StringCollection list = new StringCollection();
            if (people == null)
                return list;

            string[] split = people.Split(',', ';');

            for (int s = 0; s < split.Length; s++)
            {
                // Contains compares names with case, so "a" and "A" are both kept.
                if (split[s].Trim() != string.Empty && !list.Contains(split[s].Trim()))
                    list.Add(split[s].Trim());
            }
            return list;
        }

    }
}
