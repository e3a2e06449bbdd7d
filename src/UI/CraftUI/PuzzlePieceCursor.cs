/*
 * Frames a puzzle piece with four corner cursor sprites and starts the inherited cursor animation.
 * Passing null hides the cursor and does nothing more. Otherwise the corners go to the piece's
 * corners. Mid and max positions are then computed by pushing each corner diagonally outward.
 * Finally the cursor is parented to the piece so it follows it, and the animation is started if
 * idle.
 */
using UnityEngine;

public class PuzzlePieceCursor : ChemistButtonCursor
{
    public void SetCursorTarget(PotionCraftPuzzlePiece _puzzlePiece)
    {
        if (_puzzlePiece == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }

        // Corners are 0 top-left, 1 top-right, 2 bottom-left and 3 bottom-right, with the height
        // running down the negative y axis. A size of (3,2) gives (0,0), (3,0), (0,-2) and (3,-2).
        Vector3 tmpSize = _puzzlePiece.PuzzlePieceSize;
        Vector3 cursorPos = StaticParameter.VECTOR_ZERO;
        Vector3 globalPos = StaticParameter.VECTOR_ZERO;

        // The cursor sits at the piece's origin with a z offset of -10 relative to the piece.
        globalPos.z = -10f;

        cursorPos.x = 0f;
        cursorPos.y = 0f;
        cursorSpriteList[0].transform.localPosition = cursorPos;

        cursorPos.x = tmpSize.x;
        cursorPos.y = 0f;
        cursorSpriteList[1].transform.localPosition = cursorPos;

        cursorPos.x = 0f;
        cursorPos.y = -tmpSize.y;
        cursorSpriteList[2].transform.localPosition = cursorPos;

        cursorPos.x = tmpSize.x;
        cursorPos.y = -tmpSize.y;
        cursorSpriteList[3].transform.localPosition = cursorPos;

        // The three position lists are filled only on the first call, so later calls overwrite the
        // four entries by index instead of adding more.
        if (cursorDefaultPosition.Count <= 0)
        {
            for (int i = 0; i < 4; i++)
            {
                cursorDefaultPosition.Add(cursorSpriteList[i].transform.localPosition);
                cursorMidPosition.Add(cursorSpriteList[i].transform.localPosition);
                cursorMaxPosition.Add(cursorSpriteList[i].transform.localPosition);
            }
        }

        Vector3 tmpPos = StaticParameter.VECTOR_ZERO;

        cursorDefaultPosition[0] = cursorSpriteList[0].transform.localPosition;
        cursorDefaultPosition[1] = cursorSpriteList[1].transform.localPosition;
        cursorDefaultPosition[2] = cursorSpriteList[2].transform.localPosition;
        cursorDefaultPosition[3] = cursorSpriteList[3].transform.localPosition;

        // Each corner moves away from the centre by midCursorMoveValue on both axes. With a value
        // of 1, top-left (0,0) becomes (-1,1) and bottom-right (3,-2) becomes (4,-3).
        tmpPos = cursorDefaultPosition[0];
        tmpPos.x -= midCursorMoveValue;
        tmpPos.y += midCursorMoveValue;
        cursorMidPosition[0] = tmpPos;

        tmpPos = cursorDefaultPosition[1];
        tmpPos.x += midCursorMoveValue;
        tmpPos.y += midCursorMoveValue;
        cursorMidPosition[1] = tmpPos;

        tmpPos = cursorDefaultPosition[2];
        tmpPos.x -= midCursorMoveValue;
        tmpPos.y -= midCursorMoveValue;
        cursorMidPosition[2] = tmpPos;

        tmpPos = cursorDefaultPosition[3];
        tmpPos.x += midCursorMoveValue;
        tmpPos.y -= midCursorMoveValue;
        cursorMidPosition[3] = tmpPos;

        // The same outward push as above, using maxCursorMoveValue.
        tmpPos = cursorDefaultPosition[0];
        tmpPos.x -= maxCursorMoveValue;
        tmpPos.y += maxCursorMoveValue;
        cursorMaxPosition[0] = tmpPos;

        tmpPos = cursorDefaultPosition[1];
        tmpPos.x += maxCursorMoveValue;
        tmpPos.y += maxCursorMoveValue;
        cursorMaxPosition[1] = tmpPos;

        tmpPos = cursorDefaultPosition[2];
        tmpPos.x -= maxCursorMoveValue;
        tmpPos.y -= maxCursorMoveValue;
        cursorMaxPosition[2] = tmpPos;

        tmpPos = cursorDefaultPosition[3];
        tmpPos.x += maxCursorMoveValue;
        tmpPos.y -= maxCursorMoveValue;
        cursorMaxPosition[3] = tmpPos;

        // Setting transform.parent keeps the world position, so localPosition is assigned
        // afterwards to place the cursor relative to its new parent.
        this.transform.parent = _puzzlePiece.transform;
        this.transform.localPosition = globalPos;

        // A running animation is left in its current state; only an idle cursor is started at
        // MOVE_1. The timer is set to cursorAnimateDelay either way.
        if (animationState == ButtonCursorAnimationState.NONE)
        {
            animationState = ButtonCursorAnimationState.MOVE_1;
        }

        timeElapsed = cursorAnimateDelay;
    }
}
