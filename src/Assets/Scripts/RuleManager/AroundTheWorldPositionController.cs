using UnityEngine;

using com.quavovel.bball.util;

namespace com.quavovel.bball.manager
{
	/*
	 Walks one player around the court's shot positions: after the shots a position allows
	 (one in a match, a rack of five in the 3 point contest) the player moves to the next one.
	 */
	public class AroundTheWorldPositionController
	{
		private const int SHOTS_PER_POSITION = 1;
		private const int SHOTS_PER_POSITION_THREE_POINTER = 5;
		// The second player stands this far beside the shot position, so the two do not overlap.
		private const float ADJUSTED_POSITION_OFFSET = 1.2f;

		private Transform[] gamePositionsArray = new Transform[0];
		private int currentPositionIndex = 0;
		private int shotsAtCurrentPosition = 0;
		private bool moveToNextPosition = false;
		private bool returnAdjustedPositions = false;

		public void setGamePositionsArray(Transform[] positions)
		{
			gamePositionsArray = positions;
			currentPositionIndex = 0;
			shotsAtCurrentPosition = 0;
			moveToNextPosition = false;
		}

		public void setReturnAdjustedPositionsBool(bool value)
		{
			returnAdjustedPositions = value;
		}

		public Vector3 getCurrentPosition()
		{
			if (gamePositionsArray.Length == 0)
			{
				return Vector3.zero;
			}

			Vector3 position = gamePositionsArray[currentPositionIndex].position;
			if (returnAdjustedPositions)
			{
				Vector3 toHoop = GameConstants.HOOP_POSITION - position;
				toHoop.y = 0f;
				Vector3 side = Vector3.Cross(Vector3.up, toHoop);
				if (side.sqrMagnitude > 0f)
				{
					position = position + side.normalized * ADJUSTED_POSITION_OFFSET;
				}
				else
				{
					position = position + Vector3.right * ADJUSTED_POSITION_OFFSET;
				}
			}
			return position;
		}

		public void incrementShot(AroundTheWorldMode mode)
		{
			shotsAtCurrentPosition++;
			int shotsPerPosition = mode == AroundTheWorldMode.THREE_POINTER_CHALLENGE ? SHOTS_PER_POSITION_THREE_POINTER : SHOTS_PER_POSITION;
			if (shotsAtCurrentPosition >= shotsPerPosition && gamePositionsArray.Length > 1)
			{
				shotsAtCurrentPosition = 0;
				currentPositionIndex = (currentPositionIndex + 1) % gamePositionsArray.Length;
				moveToNextPosition = true;
			}
		}

		public bool getMoveToNextPositionBool()
		{
			return moveToNextPosition;
		}

		public void setMoveToNextPositionBool(bool value)
		{
			moveToNextPosition = value;
		}
	}
}
