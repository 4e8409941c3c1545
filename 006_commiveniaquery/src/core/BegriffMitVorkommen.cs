/*
 * Pairs a Begriff string with an integer AnzahlBilder count, given either as a number or as text.
 */
namespace com.mivenia.query.core
{
	public class BegriffMitVorkommen
	{
		private int _anzahlBilder;
		private string _begriff;
		public BegriffMitVorkommen(string begriff, int anzahl)
		{
			Begriff = begriff;
			AnzahlBilder = anzahl;
		}

		public BegriffMitVorkommen(string begriff, string anzahl)
		{
			Begriff = begriff;
			// int.Parse throws on non-numeric text or values beyond the int range, so no object is
			// created.
			AnzahlBilder = int.Parse(anzahl);
		}

		public int AnzahlBilder
		{
			get
			{
				return _anzahlBilder;
			}
			set
			{
				_anzahlBilder = value;
			}
		}

		public string Begriff
		{
			get
			{
				return _begriff;
			}
			set
			{
				_begriff = value;
			}
		}
	}
}
