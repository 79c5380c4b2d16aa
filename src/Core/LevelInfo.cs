/*
 * Holds one level's name, chapter, time limit and progress flags, along with its layout string.
 * The layout has one character per grid cell, 38 cells to a row. An emitter cell is written as
 * X(direction,type+1,delay,stock). EditLevel moves through the layout cell by cell and replaces a
 * single cell's text.
 */
using System;
using System.Text;

namespace FTD.Core
{
	public class LevelInfo
	{
		public string Name;

		public string Layout;

		public TimeSpan LevelTime;

		public TimeSpan BestTime;

		public bool Completed;

		public bool Locked;

		public int Chapter;

		public LevelInfo(string name, int chapter, string layout, int minutes, int seconds)
		{
			this.Name = name;
			this.Chapter = chapter;
			this.Layout = layout;
			this.LevelTime = new TimeSpan(0, 0, minutes, seconds, 0);
			// TimeSpan.MinValue means no best time has been recorded yet.
			this.BestTime = TimeSpan.MinValue;
			this.Completed = false;
			this.Locked = true;
		}

		public void EditLevel(int x, int y, char value)
		{
			this.EditLevel(x, y, value.ToString());
		}

		public void EditLevel(int x, int y, Tile.TileDirection direction, int delay, int stock, Tile.TileTypes tileType)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append('X');
			stringBuilder.Append('(');
			stringBuilder.Append((int)direction);
			stringBuilder.Append(',');
			// The tile type is written one higher than its enum value, so value 0 is stored as 1.
			stringBuilder.Append((int)(tileType + 1));
			stringBuilder.Append(',');
			stringBuilder.Append(delay);
			stringBuilder.Append(',');
			stringBuilder.Append(stock);
			stringBuilder.Append(')');
			this.EditLevel(x, y, stringBuilder.ToString());
		}

		public void EditLevel(int x, int y, string value)
		{
			// The target cell's index: for example, x=2, y=1 gives 40. The loop then counts cells,
			// not characters, and jumps past each X(...) group by moving to its closing bracket.
			int cellIndex = y * 38 + x;
			int i = 0;
			int layoutIndex = 0;
			while(i < cellIndex)
			{
				if(this.Layout[layoutIndex] == 'X')
				{
					layoutIndex = this.Layout.IndexOf(')', layoutIndex);
				}
				i++;
				layoutIndex++;
			}
			// If the target cell is an emitter, its whole bracketed group is replaced. Otherwise
			// only the one character is replaced.
			if(this.Layout[layoutIndex] == 'X')
			{
				int closeBracket = this.Layout.IndexOf(')', layoutIndex);
				this.Layout = this.Layout.Substring(0, layoutIndex) + value + this.Layout.Substring(closeBracket + 1);
				return;
			}
			this.Layout = this.Layout.Substring(0, layoutIndex) + value + this.Layout.Substring(layoutIndex + 1);
		}
	}
}
