using System;

namespace AGRIGRID
{
	/// <summary>
	/// A regulation with a type, a title and a detail description.
	/// </summary>
	[Serializable()]
	public class Regulation : IComparable
	{
        /// <summary>
        /// Returns the regulation type.
        /// </summary>
        public RegulationType Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Returns the regulation title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
        }

        /// <summary>
        /// Returns the details on the regulation.
        /// </summary>
        public string Details
        {
            get
            {
                return this.details;
            }
        }

        /// <summary>
        /// Code for regulation type: either SMR, GAEC or additional.
        /// </summary>
        public enum RegulationType {SMR, GAEC, Additional};


        // regulation type
        private RegulationType type;

        // regulation title
        private string title;

        // details on the regulation
        private string details;


		/// <summary>
		/// Constructor sets the type, title and details of the regulation.
		/// </summary>
		/// <param name="tp">The type of the regulation.</param>
		/// <param name="ttl">The title of the regulation.</param>
		/// <param name="det">The detail description of the regulation.</param>
		public Regulation(RegulationType tp, string ttl, string det)
		{
			this.type = tp;
			this.title = ttl;
			this.details = det;
		}

		/// <summary>
		/// function allows for modification of its items after construction.
		/// </summary>
		/// <param name="tp">The type of the regulation.</param>
		/// <param name="ttl">The title of the regulation.</param>
		/// <param name="det">The detail description of the regulation.</param>
        public void Modify(RegulationType tp, string ttl, string det)
		{
			// All three fields are replaced at once, so a regulation already held in a sorted list
			// may end up out of order.
			this.type = tp;
			this.title = ttl;
			this.details = det;
		}

        /// <summary>
        /// Function to compare a regulation against 'this' and determine their relative order.
        /// Regulations are ordered by the enumerated Regulation.RegulationType, then by title.
        /// </summary>
        /// <param name="other">The other object to compare to.</param>
        /// <returns>Negative if 'this' comes before 'other', positive if 'other' comes before 'this', 
        /// zero if equal order.</returns>
        public int CompareTo(object other)
        {
            // other must be null or a Regulation; any other type makes the cast throw
            // InvalidCastException. A null other sorts before this one.
            if (other == null)
            {
                return 1;
            }
            else if (this.type == ((Regulation)other).Type)
            {
                // For the same type, regulations are ordered by title using string.CompareTo,
                // which compares by the current culture.
                return this.Title.CompareTo(((Regulation)other).Title);
            }
            else
            {
                // Types compare by enum value, so the declaration order SMR, GAEC, Additional is
                // the sort order. Reordering the enum changes how lists sort.
                return this.Type.CompareTo(((Regulation)other).Type);
            }
        }

        /// <summary>
        /// ToString method prints the type of the regulation and its title.
        /// </summary>
        /// <returns>A string of the representation of the regulation.</returns>
        public override string ToString()
        {
            // The type prints by its enum name, for example "GAEC : title".
            return this.type + " : " + this.title;
        }
	}

}
