/*
 * Collision queries for the stage, answered from two shared lists: course1, a polyline of terrain
 * points scanned from course1ptr, and mechanics, the stage gimmicks scanned from mechaPtr. GetWall
 * and the GetRightWall overloads look for a blocking edge whose x lies between startX and endX.
 * They return that x, or endX+100 when nothing blocks. GetCeiling and GetCeilingInReverseGravity
 * return the nearest ceiling height found over a column, or y+100000. IsBlock and
 * DragonFireBallHitToMechanics write state back into mechanics parameters, which changes what the
 * wall queries later report for the same block. All mechanics scans except the fireball one may
 * end early at a skipOkay entry far to the right, so they depend on the list's order.
 */
using UnityEngine;
using JsonFx.Json;

// クラスは使い回さないので、フィールドの初期化を徹底してください
public partial class StageData : MonoBehaviour {

  /// <summary>
  /// Returns the first blocking edge, in list order, whose x falls in [startX, endX]. Vertical
  /// rising steps of course1 are tried first, then mechanics, each tested against its left edge
  /// topLeft.x. The result is that x, or the midpoint of startX and endX for a side hit on a moving
  /// block, or endX+100 when nothing blocks. isDamageMech becomes true only for mechanicsId 36 and
  /// for that side hit.
  /// </summary>
  public float GetWall( float startX, float endX, float y, float oldY, bool isdrillNot, out bool isDamageMech )
  {
    // Cleared first because C# requires an out value on every return path, including the no-wall
    // one.
    isDamageMech = false;

    // A wall must reach at least 50 above y, so lower steps are not reported. With y = 200, a step
    // must rise to 250 or more.
    float y_border5 = y + 50f;

    // 2点以上ないと判定できない
    if( course1.Count>=2 )
    {
      // Each pair (i, i+1) is one course segment. The loop ends at Count-2 so i+1 stays in range,
      // and it starts at course1ptr so earlier points are never tested.
      for( int i=course1ptr ; i<course1.Count-1 ; i++ )
      {
        // 前のものより上
        if( course1[ i ].y < course1[ i+1 ].y )
        {
          // The segment's upper point must reach oldY as well as y+50.
          if( course1[ i+1 ].y >= oldY )
          {
            if( course1[ i+1 ].y >= y_border5 )
            {
              // The lower point's x must lie inside [startX, endX], with both bounds included.
              if( course1[ i ].x >= startX )
              {
                if( course1[ i ].x <= endX )
                {
                  if( course1[ i ].x == course1[ i+1 ].x ) // 垂直だけ見る。斜めだったら折り返しざくざくになっちゃうかもなので。
                  {
                      Debug.Log( "WALL" );
                      return course1[ i ].x;
                  }
                }
              }
            }
          }
        }
      }
    }

    // 仕掛けの判定
    if( mechanics.Count>0 )
    {
      // Mechanics are tried in list order from mechaPtr, and the first match returns. An earlier
      // entry therefore wins over a nearer one later in the list.
      for( int i=mechaPtr ; i<mechanics.Count ; i++ )
      {
        Mechanics mecha = mechanics[ i ];

        // Solid square block. This applies only when isdrillNot is false and both parameters[0]
        // and parameters[1] are zero; IsBlock and DragonFireBallHitToMechanics change those values
        // when the block breaks.
        if( !isdrillNot &&
            mecha.mechanicsId == 10 && mecha.parameters[0] == 0 && mecha.parameters[1] == 0 ) // 通常のロックブロックの場合は固くてぶつかる(ドリルじゃない時）
        {
          // The block is taken as a square as tall as it is wide, spanning from topLeft.y minus
          // its width up to topLeft.y, and y+50 must lie in that span. Example: topLeft (1000,
          // 500) and topRight.x 1100 give a span of 400..500, so y from 350 to 450 hits when 1000
          // is inside the range.
          if( mecha.topLeft.x >= startX && mecha.topLeft.x <= endX && mecha.topLeft.y - (mecha.topRight.x - mecha.topLeft.x) <= y_border5 && mecha.topLeft.y >= y_border5 )
          {
            return mecha.topLeft.x;
          }
        }
        else if( mecha.mechanicsId == 11 )
        {
          // Type 11: the left edge must be in range and y must lie between topLeft.y-100 and
          // topLeft.y-50.
          if( mecha.topLeft.x >= startX && mecha.topLeft.x <= endX && mecha.topLeft.y-100 <= y && mecha.topLeft.y >= y_border5 )
          {
            return mecha.topLeft.x;
          }
          // 動くロックブロックだった場合は、プレイヤーがそっち側に当たった時の衝突判定
          else if( mecha.parameters[5] != 0 && mecha.topLeft.x <= endX && mecha.topRight.x >= endX &&
                   mecha.topLeft.y-150 <= y+100 && mecha.topLeft.y+10 >= y )
          {
            // When parameters[5] is nonzero, a hit counts if endX lies inside the block
            // horizontally and y is between topLeft.y-250 and topLeft.y+10. Such a hit is
            // damaging, and the returned x is the range midpoint rather than an edge.
            isDamageMech = true;
            return (startX+endX)/2;
          }
        }
        else if( mecha.mechanicsId == 12 || mecha.mechanicsId == 36 ) // 片動き/自由移動
        {
          // There is no lower bound here: any of these whose top reaches y+50 blocks, however far
          // above y it is.
          if( mecha.topLeft.x >= startX && mecha.topLeft.x <= endX && mecha.topLeft.y >= y_border5 )
          {
            // Only type 36 marks the hit as damaging; type 12 blocks without damage.
            isDamageMech = ( mecha.mechanicsId == 36 );
            return mecha.topLeft.x;
          }
        }
        else if( ( mecha.mechanicsId == 30 && mecha.parameters[0] == 1 ) || mecha.mechanicsId == PRINCESS_PRECURE_MERMAID )
        {
          // Only flat pieces (equal corner heights) block. y must lie between topLeft.y -
          // parameters[1] and topLeft.y - 50.
          if( mecha.topLeft.y == mecha.topRight.y && mecha.topLeft.x >= startX && mecha.topLeft.x <= endX &&
              mecha.topLeft.y - mecha.parameters[1] <= y && mecha.topLeft.y >= y_border5 )
          {
            return mecha.topLeft.x;
          }
        }
        else if( mecha.mechanicsId == 1004 && mecha.parameters[0] != 0 ) // たれたれ・逆
        {
          // The comparison is reversed compared with the other types: the top must be at or below
          // y+50.
          if( mecha.topLeft.x >= startX && mecha.topLeft.x <= endX && mecha.topLeft.y <= y_border5 )
          {
            return mecha.topLeft.x;
          }
        }
        else if( mecha.mechanicsId == 2001 ) // シーソー
        {
          // The top must lie within 64 above y+50. With y = 200, the top must be between 250 and
          // 314.
          if( mecha.topLeft.x >= startX && mecha.topLeft.x <= endX && mecha.topLeft.y >= y_border5 && (mecha.topLeft.y-64) <= y_border5 )
          {
            return mecha.topLeft.x;
          }
        }
        else if( mecha.mechanicsId == 2002 ) // ブランコ
        {
          // Flat pieces only. y may sit as far as parameters[1]+80 below the top.
          if( mecha.topLeft.y == mecha.topRight.y && mecha.topLeft.x >= startX && mecha.topLeft.x <= endX &&
              (mecha.topLeft.y - mecha.parameters[1] - 80) <= y && mecha.topLeft.y >= y_border5 )
          {
            return mecha.topLeft.x;
          }
        }
        // Entries flagged skipOkay end the scan once their left edge is more than 110 past endX.
        // Entries without the flag never stop it.
        if( mecha.skipOkay )
        {
          if( mecha.topLeft.x > endX + 110) // 移動した後、skipOkayのブロックでこのIfがきくと止まってしまう
          {
            break;
          }
        }
      }
    }

    // No wall was found. The value lies 100 beyond endX, outside the searched range.
    return endX+100;
  }

// 右向きに調べていく
  public float GetRightWall( float startX, float endX, float y, float oldY )
  {
    // Default query: uses the non-rock course branch.
    return GetRightWall( startX, endX, y, oldY, false );
  }

// 岩のごろごろやつはこっちから。(++と--をはんたいにしたけど対象を切るので、起伏の多いステージの処理は重くなる可能性あり)
  public float GetRightWallForRock( float startX, float endX, float y, float oldY )
  {
    // Same query with isRock true, which selects the course branch that walks course1 from its
    // end.
    return GetRightWall( startX, endX, y, oldY, true );
  }

  /// <summary>
  /// Mirror of GetWall that tests the right edges (topRight) of mechanics and has no damage output.
  /// Outside the rock branch, y itself, not y+50, is the height limit. It returns the first
  /// matching x, or endX+100 when nothing matches.
  /// </summary>
  public float GetRightWall( float startX, float endX, float y, float oldY, bool isRock )
  {
    float y_border5 = y;

    // 2点以上ないと判定できない
    if( course1.Count>=2 )
    {
      if( isRock )
      {
        float oldY_border5 = oldY;
        // In the rock branch, the step's upper point must reach y+50, while its lower point need
        // only reach oldY.
        float y_borderM5 = y + 50f;
        // Walks from the last segment down to course1ptr, so among several matches the one
        // furthest along the list is returned.
        for( int i=course1.Count-2 ; i>=course1ptr ; i-- )
        {
          // 前のものより上
          if( course1[ i ].y >= course1[ i+1 ].y )
          {
            if( course1[ i ].y >= y_borderM5 )
            {
              if( course1[ i+1 ].y >= oldY_border5 || course1[ i+1 ].y == -100000f ) // oldYが初めて超えた床 or -100000にしてある床では当たり判定を取る
              {
                if( course1[ i+1 ].x >= startX )
                {
                  if( course1[ i+1 ].x <= endX )
                  {
                    if( course1[ i ].x == course1[ i+1 ].x ) // 垂直だけ見る。斜めだったら折り返しざくざくになっちゃうかもなので。
                    {
                      // The foot's x is returned; because the step is vertical, it equals point
                      // i's x.
                      return course1[ i+1 ].x;
                    }
                  }
                }
              }
            }
          }
        }
      }
      else
      {

        // Non-rock branch: there is no slope or vertical test. The first point i+1 that is at or
        // above both oldY and y, with x inside the range, is reported, whether it lies on a rise
        // or a flat stretch.
        for( int i=course1ptr ; i<course1.Count-1 ; i++ )
        {
          // 前のものより上
          if( course1[ i+1 ].y >= oldY )
          {
            if( course1[ i+1 ].y >= y_border5 )
            {
              if( course1[ i+1 ].x >= startX )
              {
                if( course1[ i+1 ].x <= endX )
                {
                  MonoBehaviour.print( "WALL" );
                  return course1[ i+1 ].x;
                }
              }
            }
          }
        }
      }
    }

    // 仕掛けの判定
    if( mechanics.Count>0 )
    {
      for( int i=mechaPtr ; i<mechanics.Count ; i++ )
      {
        Mechanics mecha = mechanics[ i ];

        // Unlike GetWall, neither parameters[1] nor a drill flag is checked. The same square span
        // is measured from topRight.y.
        if( mecha.mechanicsId == 10 && mecha.parameters[0] == 0 ) // 通常のロックブロックの場合は固くてぶつかる
        {
          if( mecha.topRight.x >= startX && mecha.topRight.x <= endX && mecha.topRight.y - (mecha.topRight.x - mecha.topLeft.x) <= y_border5 && mecha.topRight.y >= y_border5 )
          {
            return mecha.topRight.x;
          }
        }
        else if( mecha.mechanicsId == 11 )
        {
          // Type 11 uses the same window as GetWall, measured at the right corner.
          if( mecha.topRight.x >= startX && mecha.topRight.x <= endX && mecha.topRight.y-100 <= y && mecha.topRight.y >= y_border5 )
          {
            return mecha.topRight.x;
          }
          // 動くロックブロックだった場合は、プレイヤーがそっち側に当たった時の衝突判定
          else if( mecha.parameters[5] != 0 && mecha.topLeft.x <= endX && mecha.topRight.x >= endX &&
                   mecha.topRight.y-150 <= y+100 && mecha.topRight.y+10 >= y )
          {
            // The side hit returns the range midpoint as in GetWall, but no damage flag exists
            // here to report it.
            return (startX+endX)/2;
          }
        }
        else if( mecha.mechanicsId == 12 || mecha.mechanicsId == 36 ) // 片動き/自由移動
        {
          if( mecha.topRight.x >= startX && mecha.topRight.x <= endX && mecha.topRight.y >= y_border5 )
          {
            return mecha.topRight.x;
          }
        }
        else if( ( mecha.mechanicsId == 30 && mecha.parameters[0] == 1 ) || mecha.mechanicsId == PRINCESS_PRECURE_MERMAID )
        {
          if( mecha.topLeft.y == mecha.topRight.y && mecha.topRight.x >= startX && mecha.topRight.x <= endX &&
              mecha.topRight.y - mecha.parameters[1] <= y && mecha.topRight.y >= y_border5 )
          {
            return mecha.topRight.x;
          }
        }
        else if( mecha.mechanicsId == 1004 && mecha.parameters[0] != 0 ) // たれたれ・逆
        {
          // These three types test topRight.x - 100, while the returned x is the corner itself.
          // Example: topRight.x 900 matches any range containing 800 and returns 900.
          if( mecha.topRight.x-100 >= startX && mecha.topRight.x-100 <= endX && mecha.topRight.y <= y_border5 )
          {
            return mecha.topRight.x;
          }
        }
        else if( mecha.mechanicsId == 2001 ) // シーソー
        {
          // The height window uses parameters[4] instead of GetWall's fixed 64.
          if( mecha.topRight.x-100 >= startX && mecha.topRight.x-100 <= endX && mecha.topRight.y >= y_border5
              && (mecha.topRight.y-mecha.parameters[4]) <= y_border5)
          {
            return mecha.topRight.x;
          }
        }
        else if( mecha.mechanicsId == 2002 ) // ブランコ
        {
          if( mecha.topLeft.y == mecha.topRight.y && mecha.topRight.x-100 >= startX && mecha.topRight.x-100 <= endX &&
          (mecha.topRight.y  - mecha.parameters[1] - 80) <= y && mecha.topRight.y >= y_border5 )
          {
            return mecha.topRight.x;
          }
        }
        // Same early stop as GetWall, measured from the right edge.
        if( mecha.skipOkay )
        {
          if( mecha.topRight.x > endX + 110 ) // 移動した後、skipOkayのブロックでこのIfがきくと止まってしまう
          {
            break;
          }
        }
      }
    }

    // No wall: endX+100.
    return endX+100;
  }

  /// <summary>
  /// Returns the lowest ceiling strictly above y at column x, taken as the minimum of a per-type
  /// underside height over the mechanics. Terrain in course1 is not consulted. Types 4, 5,
  /// PRINCESS_PRECURE_TWINKLE, 2007 and 2013 have empty branches and add nothing here.
  /// </summary>
  public float GetCeiling( float x, float y )
  {
    // Starting value and running minimum. A candidate must be above y and below the current top to
    // replace it.
    float top = y+100000;

    // 仕掛けの判定
    if( mechanics.Count>0 )
    {
      for( int i=mechaPtr ; i<mechanics.Count ; i++ )
      {
        Mechanics mecha = mechanics[ i ];

        // プリンセスプリキュア仕様の片側移動板
        if( ( mecha.mechanicsId == 30 && mecha.parameters[0] == 1 ) || mecha.mechanicsId == PRINCESS_PRECURE_MERMAID || mecha.mechanicsId == 71 )
        {
          float wDiff, hDiff, y2;
          // Three-piece profile. (paraf[0], paraf[1]) and (paraf[2], paraf[3]) are the inner
          // corners. The middle piece starts at the first corner with the slope of the whole
          // board, and the outer pieces join each end to its corner. The middle is tested first,
          // so an x equal to a corner uses it. Example: topLeft (0,100), topRight (300,160), paraf
          // {100,120,200,140} and x = 150 give 120 + 60*50/300 = 130.
          if( x>=mecha.paraf[0] && x<=mecha.paraf[2] )
          {
            wDiff  = mecha.topRight.x-mecha.topLeft.x;
            hDiff  = mecha.topRight.y-mecha.topLeft.y;
            y2     = (float)( mecha.paraf[1] + hDiff*(x-mecha.paraf[0])/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.topLeft.x && x<mecha.paraf[0] )
          {
            wDiff  = mecha.paraf[0]-mecha.topLeft.x;
            hDiff  = mecha.paraf[1]-mecha.topLeft.y;
            y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.paraf[2] && x<=mecha.topRight.x )
          {
            wDiff  = mecha.topRight.x-mecha.paraf[2];
            hDiff  = mecha.topRight.y-mecha.paraf[3];
            y2     = (float)( mecha.paraf[3] + hDiff*(x-mecha.paraf[2])/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 2 ) // 天井
        {
          // Flat undersides at a fixed depth below topLeft.y: 80 for type 2, 60 for type 3, 90 for
          // type 11 with parameters[5] zero, parameters[2] for type 19, 35 for type 32 and 96 for
          // type 1503.
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-80>y && mecha.topLeft.y-80 < top )
          {
            top = mecha.topLeft.y - 80;
          }
        }
        else if( mecha.mechanicsId == 3 ) // 天井
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-60>y && mecha.topLeft.y-60 < top )
          {
            top = mecha.topLeft.y - 60;
          }
        }
        else if( mecha.mechanicsId == 4 ) // ロック天井 square
        {
        }
        else if( mecha.mechanicsId == 5 ) // 土天井 square
        {
        }
        else if( mecha.mechanicsId == 11 && mecha.parameters[5] == 0 )
        {
          // Only when parameters[5] is zero; the nonzero case is handled as a wall by GetWall and
          // GetRightWall.
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-90>y && mecha.topLeft.y-90 < top )
          {
            top = mecha.topLeft.y - 90;
          }
        }
        else if( mecha.mechanicsId == PRINCESS_PRECURE_TWINKLE )
        {
        }
        else if( mecha.mechanicsId == 19 )
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-mecha.parameters[2]>y && mecha.topLeft.y-mecha.parameters[2] < top )
          {
            top = mecha.topLeft.y - mecha.parameters[2];
          }
        }
        else if( mecha.mechanicsId == 32 )
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-35>y && mecha.topLeft.y-35 < top )
          {
            top = mecha.topLeft.y - 35;
          }
        }
        else if( mecha.mechanicsId == 1004 )
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x )
          {
          // Straight line between the two top corners, evaluated at x.
          float wDiff  = mecha.topRight.x-mecha.topLeft.x;
          float hDiff  = mecha.topRight.y-mecha.topLeft.y;
          float y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff - 0 );
          if( y2>y && y2<top )
          {
            top = y2;
          }
          }
        }
        else if( mecha.mechanicsId == 1502 ) // 落天井
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x )
          {
            // The difference between the corner heights is used as a depth below topLeft.y, not as
            // a slope. Example: topLeft.y 600 and topRight.y 650 give 550.
            float hDiff  = mecha.topRight.y-mecha.topLeft.y;
            if( mecha.topLeft.y-hDiff>y && mecha.topLeft.y-hDiff < top )
            {
              top = mecha.topLeft.y-hDiff;
            }
          }
        }
        else if( mecha.mechanicsId == 1503 ) // 撃ち落とし天井
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-96>y && mecha.topLeft.y-96 < top )
          {
            top = mecha.topLeft.y-96;
          }
        }
        else if( mecha.mechanicsId == 2001 ) // シーソー
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x )
          {
            float wDiff  = mecha.topRight.x-mecha.topLeft.x;
            float hDiff  = mecha.topRight.y-mecha.topLeft.y;
            // Seesaw: the line between the corners, lowered by 128.
            float y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff - 128 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 2002 ) // ブランコ
        {
          float wDiff, hDiff, y2;
          // Same three-piece profile as the board branch above, with no offset.
          if( x>=mecha.paraf[0] && x<=mecha.paraf[2] )
          {
            wDiff  = mecha.topRight.x-mecha.topLeft.x;
            hDiff  = mecha.topRight.y-mecha.topLeft.y;
            y2     = (float)( mecha.paraf[1] + hDiff*(x-mecha.paraf[0])/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.topLeft.x && x<mecha.paraf[0] )
          {
            wDiff  = mecha.paraf[0]-mecha.topLeft.x;
            hDiff  = mecha.paraf[1]-mecha.topLeft.y;
            y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.paraf[2] && x<=mecha.topRight.x )
          {
            wDiff  = mecha.topRight.x-mecha.paraf[2];
            hDiff  = mecha.topRight.y-mecha.paraf[3];
            y2     = (float)( mecha.paraf[3] + hDiff*(x-mecha.paraf[2])/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 2007 ) // 回転台
        {
        }
        else if( mecha.mechanicsId == 2013 ) // ローリング
        {
        }
        else if( mecha.mechanicsId == 2014 ) // メリーゴーランド
        {
          // Ends of a rotating bar. The centre moves 320 along angle paraf[1]+90, then 680
          // backward and forward along the angle itself. Example: paraf[1] = 0 gives ends at
          // topLeft.x-680 and topLeft.x+680, both at topLeft.y+320.
          float cx1 = mecha.topLeft.x + Mathf.Cos( (mecha.paraf[1]+90)*Mathf.Deg2Rad ) * 320 + Mathf.Cos( (mecha.paraf[1]+180)*Mathf.Deg2Rad )*680;
          float cy1 = mecha.topLeft.y + Mathf.Sin( (mecha.paraf[1]+90)*Mathf.Deg2Rad ) * 320 + Mathf.Sin( (mecha.paraf[1]+180)*Mathf.Deg2Rad )*680;
          float cx2 = mecha.topLeft.x + Mathf.Cos( (mecha.paraf[1]+90)*Mathf.Deg2Rad ) * 320 + Mathf.Cos( (mecha.paraf[1]+000)*Mathf.Deg2Rad )*680;
          float cy2 = mecha.topLeft.y + Mathf.Sin( (mecha.paraf[1]+90)*Mathf.Deg2Rad ) * 320 + Mathf.Sin( (mecha.paraf[1]+000)*Mathf.Deg2Rad )*680;
          float Zk = cx2 - cx1;
          float ZZ, x2m = x - cx1;
          float Zw = x2m / Zk;
          float yy = 0;
          // Both branches compute cy1 + (cy2 - cy1) * (x - cx1) / (cx2 - cx1), the bar height at
          // x.
          if( cy1 > cy2 )
          {
            ZZ = cy1 - cy2;
            yy = cy1 - ZZ * Zw;
          }
          else if( cy1 <= cy2 )
          {
            ZZ = cy2 - cy1;
            yy= cy1 + ZZ * Zw;
          }
          // The ceiling sits 60 above the bar; in the example above it is topLeft.y+380. x must
          // lie strictly between the ends, so when cx1 is not below cx2, no x matches.
          if( cx1<x && x<cx2 && y<(yy+60))
          {
            top = yy + 60;
          }
        }
        // Same early stop, comparing the left edge against x + 110.
        if( mecha.skipOkay )
        {
          if( mecha.topLeft.x > x + 110 ) // 移動した後、skipOkayのブロックでこのIfがきくと止まってしまう
          {
            break;
          }
        }
      }
    }

    // y+100000 when no mechanic covers x.
    return top;
  }

  /// <summary>
  /// Ceiling query with reversed gravity. It uses the same running minimum from y+100000, but types
  /// 4, 5 and PRINCESS_PRECURE_TWINKLE give flat undersides 50 below topLeft.y. Types 2, 3, 11, 19,
  /// 32, 1502, 1503 and 2014 are not consulted.
  /// </summary>
  public float GetCeilingInReverseGravity( float x, float y )
  {
    float top = y+100000;

    // 仕掛けの判定
    if( mechanics.Count>0 )
    {
      for( int i=mechaPtr ; i<mechanics.Count ; i++ )
      {
        Mechanics mecha = mechanics[ i ];

        // プリンセスプリキュア仕様の片側移動板
        if( ( mecha.mechanicsId == 30 && mecha.parameters[0] == 1 ) || mecha.mechanicsId == PRINCESS_PRECURE_MERMAID || mecha.mechanicsId == 71 )
        {
          // Same three-piece board profile as in GetCeiling.
          float wDiff, hDiff, y2;
          if( x>=mecha.paraf[0] && x<=mecha.paraf[2] )
          {
            wDiff  = mecha.topRight.x-mecha.topLeft.x;
            hDiff  = mecha.topRight.y-mecha.topLeft.y;
            y2     = (float)( mecha.paraf[1] + hDiff*(x-mecha.paraf[0])/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.topLeft.x && x<mecha.paraf[0] )
          {
            wDiff  = mecha.paraf[0]-mecha.topLeft.x;
            hDiff  = mecha.paraf[1]-mecha.topLeft.y;
            y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.paraf[2] && x<=mecha.topRight.x )
          {
            wDiff  = mecha.topRight.x-mecha.paraf[2];
            hDiff  = mecha.topRight.y-mecha.paraf[3];
            y2     = (float)( mecha.paraf[3] + hDiff*(x-mecha.paraf[2])/wDiff );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 4 ) // ロック天井 square
        {
          // Flat underside 50 below the top. Types 5 and PRINCESS_PRECURE_TWINKLE below use the
          // same depth.
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-50>y && mecha.topLeft.y-50 < top )
          {
            top = mecha.topLeft.y - 50;
          }
        }
        else if( mecha.mechanicsId == 5 ) // 土天井 square
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-50>y && mecha.topLeft.y-50 < top )
          {
            top = mecha.topLeft.y - 50;
          }
        }
        else if( mecha.mechanicsId == PRINCESS_PRECURE_TWINKLE ) // 苔石
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x && mecha.topLeft.y-50>y && mecha.topLeft.y-50 < top )
          {
            top = mecha.topLeft.y - 50;
          }
        }
        else if( mecha.mechanicsId == 1004 ) // たれたれ
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x )
          {
            float wDiff  = mecha.topRight.x-mecha.topLeft.x;
            float hDiff  = mecha.topRight.y-mecha.topLeft.y;
            // Straight line between the corners at x.
            float y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff ); // 逆さやつがたれたれやるぜ

            // Unlike the other branches, a candidate only needs to be at most 100 above y, so a
            // line below y can become the result.
            if( y2<=y+100 && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 2001 ) // シーソーの当たり判定も逆さにしちゃいます
        {
          if( x>=mecha.topLeft.x && x<=mecha.topRight.x )
          {
            float wDiff  = mecha.topRight.x-mecha.topLeft.x;
            float hDiff  = mecha.topRight.y-mecha.topLeft.y;
            // Same seesaw line lowered by 128 as in GetCeiling.
            float y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff - 128 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        else if( mecha.mechanicsId == 2002 ) // ブランコ
        {
          // Same three-piece profile as the board branch, with no offset.
          float wDiff, hDiff, y2;
          if( x>=mecha.paraf[0] && x<=mecha.paraf[2] )
          {
            wDiff  = mecha.topRight.x-mecha.topLeft.x;
            hDiff  = mecha.topRight.y-mecha.topLeft.y;
            y2     = (float)( mecha.paraf[1] + hDiff*(x-mecha.paraf[0])/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.topLeft.x && x<mecha.paraf[0] )
          {
            wDiff  = mecha.paraf[0]-mecha.topLeft.x;
            hDiff  = mecha.paraf[1]-mecha.topLeft.y;
            y2     = (float)( mecha.topLeft.y + hDiff*(x-mecha.topLeft.x)/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
          else if( x>=mecha.paraf[2] && x<=mecha.topRight.x )
          {
            wDiff  = mecha.topRight.x-mecha.paraf[2];
            hDiff  = mecha.topRight.y-mecha.paraf[3];
            y2     = (float)( mecha.paraf[3] + hDiff*(x-mecha.paraf[2])/wDiff - 0 );
            if( y2>y && y2<top )
            {
              top = y2;
            }
          }
        }
        // Same early stop as GetCeiling.
        if( mecha.skipOkay )
        {
          if( mecha.topLeft.x > x + 110 ) // 移動した後、skipOkayのブロックでこのIfがきくと止まってしまう
          {
            break;
          }
        }
      }
    }

    return top;
  }


  /// <summary>
  /// Breaks solid blocks (type 10, parameters[0] zero) touched by any of three probe points. A hit
  /// sets parameters[0] to 1, plays the crash sound and increments NumberOfRockCrash. The result is
  /// null on every path, so callers see hits only through these side effects. Once broken, a block
  /// no longer matches the wall tests of GetWall and GetRightWall.
  /// </summary>
  public Mechanics IsBlock( float x, float y, float x2, float y2, float x3, float y3 )
    {
        if( mechanics.Count > 0 )
        {
          // Countdown of beam entries. The early stop below is allowed only after beamMechaCount
          // entries with isBeam have been passed.
          int mycount = mMainGame.beamMechaCount; // 小豆のビームもつらぬく
            for( int i=mechaPtr ; i<mechanics.Count ; i++ )
            {
                Mechanics mecha = mechanics[ i ];

                // ドリルじゃないときに壊れる岩
                if( mecha.mechanicsId == 10 && mecha.parameters[0] == 0 )
                {
                  // Same square assumption as GetWall: height equals width. Probes get 10 of slack
                  // sideways and 20 vertically. Example: topLeft (1000,500), topRight.x 1100 and
                  // probe (995,420) hit.
                  float wDiff  = mecha.topRight.x-mecha.topLeft.x;

                  if( mecha.topLeft.x <= x+10 && mecha.topRight.x >= x-10 && mecha.topLeft.y-wDiff <= y+20 && mecha.topLeft.y >= y-20 )
                  {
                      mecha.parameters[0] = 1;
                      AudioManager.SeOut( SeDataIndex.SE_BLOCK_CRASH );
                      mMainGame.PlayingData.NumberOfRockCrash++;
                  }
                  else if( mecha.topLeft.x <= x2+10 && mecha.topRight.x >= x2-10 && mecha.topLeft.y-wDiff <= y2+20 && mecha.topLeft.y >= y2-20 )
                  {
                      mecha.parameters[0] = 1;
                      AudioManager.SeOut( SeDataIndex.SE_BLOCK_CRASH );
                      mMainGame.PlayingData.NumberOfRockCrash++;
                  }
                  else if( mecha.topLeft.x <= x3 + 10 && mecha.topRight.x >= x3 - 10 && mecha.topLeft.y-wDiff <= y3 + 20 && mecha.topLeft.y >= y3 - 20 )
                  {
                      mecha.parameters[0] = 1;
                      AudioManager.SeOut( SeDataIndex.SE_BLOCK_CRASH );
                      mMainGame.PlayingData.NumberOfRockCrash++;
                  }
              }

              // ビーム
              if( mecha.isBeam )
              {
                  mycount--;
              }

                // If beamMechaCount is 0 or less, the stop is available from the first entry. The
                // check uses only the first probe's x.
                if( mycount <= 0 )
                {
                    if( mecha.skipOkay )
                    {
                        if( mecha.topLeft.x > x + 110 ) // 移動した後、skipOkayのブロックでこのIfがきくと止まってしまう
                        {
                            break;
                        }
                    }
                }
            }
        }

        return null;
    }

  // プレイヤーがx座標にいた場合のy座標を調べる
  float GetHeightMecha( int idx, float x )
  {
    // パタパタ移動する氷
    if( mechanics[ idx ].mechanicsId == 15 || mechanics[ idx ].mechanicsId == PRINCESS_PRECURE_FLORA )
    {
      // Flapping piece. parameters[2] is the angle in tenths of a degree, parameters[1] the swing
      // height and parameters[0] the length of each end, and the two ends move opposite each
      // other. Example: parameters {50, 20, 300} give sin(30°)*20 = 10, so the left end is at
      // topLeft.y-10 and the right end at topLeft.y+10.
      float plusY = mechanics[ idx ].parameters[1]*Mathf.Sin( mechanics[ idx ].parameters[2]*0.1f*Mathf.Deg2Rad );

      // The left end is tested first, so where both ends cover x, the left height wins.
      if( x <= mechanics[ idx].topLeft.x + mechanics[ idx ].parameters[0] ) { return mechanics[ idx ].topLeft.y - plusY; }
      if( x >= mechanics[ idx].topRight.x - mechanics[ idx ].parameters[0] ) { return mechanics[ idx ].topLeft.y + plusY; }
      // Between the ends there is no surface, and -100000 is returned.
      return -100000;
    }

    // Other types: the height of the straight line through the two top corners at x, not limited
    // to the piece's span.
    float wDiff  = mechanics[ idx ].topRight.x-mechanics[ idx ].topLeft.x;
    float hDiff  = mechanics[ idx ].topRight.y-mechanics[ idx ].topLeft.y;
    return mechanics[ idx ].topLeft.y + hDiff*(x-mechanics[ idx ].topLeft.x)/wDiff;
  }

/// <summary>
/// Tests a fireball at (x, y) against every mechanic from index 0, without mechaPtr or any early
/// stop. It marks the first hit and returns true, or returns false when nothing is hit. Most types
/// are marked with parameters[0] = 2 and are skipped afterwards; type 10 instead gets parameters[0]
/// and parameters[1] set to 1.
/// </summary>
public bool DragonFireBallHitToMechanics( float x, float y )
    {
      // y is shifted up by 38 before every test, and firex is added to each target radius.
      int firex = 38, firey = 38;
      y += firey;

        if( mechanics.Count > 0 )
        {
            for( int i = 0 ; i < mechanics.Count ; i++ )
            {
                Mechanics mecha = mechanics[ i ];
                if( mecha.mechanicsId == 500 )
                {
                  if( mecha.parameters[0] < 2 )
                  {
                    // Circle test with its centre 30 above the top edge, so a hit needs a distance
                    // under 68.
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                    float radius = 30f, wDiff = x - x2;
                    float y2 = mecha.topRight.y + radius, yDiff = y - y2;
                    float r = firex + radius;

                    if( wDiff*wDiff + yDiff*yDiff < r*r )
                    {
                      mecha.parameters[ 0] = 2;
                        return true;
                    }
                  }
                }
                else if( mecha.mechanicsId == 501 )
                {
                  if( mecha.parameters[0] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                    float radius = 30f, wDiff = x - x2;
                    float y2 = mecha.topRight.y + radius, yDiff = y - y2;
                    float r = firex + radius;

                    if( wDiff*wDiff + yDiff*yDiff < r*r )
                    {
                      mecha.parameters[ 0] = 2;
                        return true;
                    }
                  }
                }
                else if( mecha.mechanicsId == 9 ) // クジラと鳥をなぎ払ったら2(こわれた)になる
                {
                  if( mecha.parameters[0] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Box test rather than circle: |dx| and |dy| must both be below 38 + 0.4 *
                      // width, centred on the top edge.
                      float radius = ( mecha.topRight.x - mecha.topLeft.x ) * 0.4f, wDiff = x - x2;
                        float y2 = mecha.topRight.y, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff < r*r && yDiff*yDiff < r*r )
                        {
                        mecha.parameters[ 0] = 2;
                          print( "BIRDS HIT: " + (int)yDiff + " " + (int)r );
                          return true;
                        }
                      else // 理解のため
                        if( wDiff*wDiff < r*r )
                        {
                          // Only logs a near miss that is aligned horizontally but outside
                          // vertically.
                          print( "BIRDS NOHIT: " + (int)yDiff + " " + (int)r );
                        }
                  }
                }
                else if( mecha.mechanicsId == 10 ) // ロック系ブロック
                {
                    // Gated on parameters[1], which this branch sets on a hit, so each block burns
                    // once. Setting parameters[0] = 1 also ends its role as a wall in GetWall,
                    // GetRightWall and IsBlock.
                    if( mecha.parameters[ 1] == 0 )
                    {
                      float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                        float radius = ( mecha.topRight.x - mecha.topLeft.x ) * 0.5f, wDiff = x - x2;
                        // Centre of the square block. Example: width 100 and top 500 give centre y
                        // 450 and r 88, so a shifted y strictly between 362 and 538 hits while x
                        // is within 88 of the centre.
                        float y2 = mecha.topRight.y - radius, yDiff = y - y2;
                        float r = firex + radius;

                          if( wDiff*wDiff < r*r && yDiff*yDiff < r*r )
                          {
                            print( "DRILL_BLOCK HIT" );
                            mecha.parameters[ 0] = 1;
                            mecha.parameters[ 1] = 1;
                            return true;
                          }
                    }
                }
                else if( mecha.mechanicsId == 37 || mecha.mechanicsId == 38 || mecha.mechanicsId == 39 ) // 光る岩
                {
                  if( mecha.parameters[ 0 ] != 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Circle centred on the top edge with radius 0.4 times the width. These stay
                      // hittable until parameters[0] is exactly 2.
                      float radius = ( mecha.topRight.x - mecha.topLeft.x ) * 0.4f, wDiff = x - x2;
                        float y2 = mecha.topRight.y, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff + yDiff*yDiff < r*r )
                        {
                        mecha.parameters[ 0] = 2;
                          return true;
                        }
                  }
                }
                else if( mecha.mechanicsId == 60 ) // キュルルっと回転してついていくイルカ
                {
                  if( mecha.parameters[ 0] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Circle of radius 40 centred 40 below the top.
                      float radius = 40, wDiff = x - x2;
                        float y2 = mecha.topRight.y - radius, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff + yDiff*yDiff < r*r )
                        {
                        if( mecha.parameters[ 0] < 2 )
                        {
                        mecha.parameters[ 0] = 2;
                          return true;
                        }
                      }
                  }
                }
                else if( mecha.mechanicsId == 2003 || mecha.mechanicsId == 2004 ) // 揺れるランタン(小)(大)
                {
                  if( mecha.parameters[ 0 ] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Circle of radius 40 centred 40 below the top.
                      float radius = 40, wDiff = x - x2;
                        float y2 = mecha.topRight.y - radius, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff + yDiff*yDiff < r*r )
                        {
                        mecha.parameters[ 0] = 2;
                          return true;
                        }
                  }
                }
                else if( mecha.mechanicsId == 2006 ) // ヒレのあたり判定を少し大きめ
                {
                  if( mecha.parameters[ 0 ] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Larger circle: radius 60, centred 60 above the top.
                      float radius = 60, wDiff = x - x2;
                        float y2 = mecha.topRight.y + radius, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff + yDiff*yDiff < r*r )
                        {
                        mecha.parameters[ 0] = 2;
                          return true;
                        }
                  }
                }
                else if( mecha.mechanicsId == 2026 ) // 複合障害イルカ
                {
                  if( mecha.parameters[ 0] < 2 )
                  {
                    float x2 = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
                      // Circle of radius 80 centred 80 below the top.
                      float radius = 80, wDiff = x - x2;
                        float y2 = mecha.topRight.y - radius, yDiff = y - y2;
                        float r = firex + radius;

                        if( wDiff*wDiff + yDiff*yDiff < r*r )
                        {
                        mecha.parameters[ 0] = 2;
                          return true;
                        }
                  }
                }
            }
        }
        // No mechanic was hit.
        return false;
    }
}
