/*
 * Serializable marker for one changed driver ability, made of the ability id and an assignment
 * type kept as a free string.
 */
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.ModificationIndicator
{
    [Serializable]
    public class ModifiedDriverAbility
    {
        public ModifiedDriverAbility()
        {
        }

        /// <summary>
        /// This constructor sets both values as given, and assignmentType is not checked against
        /// any list.
        /// </summary>
        public ModifiedDriverAbility(long abilityId, string assignmentType)
        {
            this.AbilityId = abilityId;
            this.AssignmentType = assignmentType;
        }

        public long AbilityId
        {
            get;
            set;
        }
        public string AssignmentType
        {
            get;
            set;
        }
    }
}
