/*
 * Holds five integer player attribute values with no logic of its own.
 */
using UnityEngine;

	public class PlayerAttributes
	{
		public int AttributeMovementSpeed;
		public int AttributePower;
		public int AttributeTime;
		public int AttributeLuck;
		public int AttributeBreakSpeed;
	}
