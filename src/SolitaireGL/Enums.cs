namespace Solitaire {
	/// <summary>
	/// The row of a suit in the card sheet.
	/// </summary>
	enum CardSuit {
		Clubs = 0,
		Diamands = 1,
		Hearts = 2,
		Spades = 3
	}

	/// <summary>
	/// None is the blank card; Ace to King are 1 to 13, one more than their column in the card
	/// sheet.
	/// </summary>
	enum CardType {
		None = 0,
		Ace = 1,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine,
		Ten,
		Jack,
		Queen,
		King = 13
	}

	/// <summary>
	/// How a stack lays out its cards: Right steps the top cards to the right, Ortho piles them in
	/// one place and Down fans them downward.
	/// </summary>
	enum StackType {
		Right,
		Ortho,
		Down
	}

	enum Corner {
		TopLeft = 0,
		TopRight = 1,
		BottomRight = 2,
		BottomLeft = 3
	}
}
