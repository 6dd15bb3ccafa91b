/*
 * Shows a five-star rating whose star images follow the bindable SelectedRating value. Each change
 * of that value, whether from a binding or a tap, runs the property-changed callback, which
 * redraws the stars through AdjustStars. A star tap sets the rating to that star's position, then
 * raises RatingSelectedByUser with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.UserControls;

public partial class Rate : ContentView
{
	/// <summary>
	/// Raised only by star taps, and raised even when the tapped value equals the current rating.
	/// </summary>
	public event Action<int> RatingSelectedByUser;

	/// <summary>
	/// Defaults to 5 and binds two-way, so taps reach the bound source. The callback runs only on a
	/// real value change, so the default alone does not call AdjustStars.
	/// </summary>
	public static readonly BindableProperty SelectedRatingProperty = BindableProperty.Create(nameof(SelectedRating),
		typeof(int), typeof(Rate), 5, BindingMode.TwoWay, propertyChanged: OnSelectedRatingPropertyChanged);

	public int SelectedRating
	{
		get { return (int)GetValue(SelectedRatingProperty); }
		set { SetValue(SelectedRatingProperty, value); }
	}

	public Rate()
	{
		InitializeComponent();
	}

	void AdjustStars()
	{
		List<Image> stars = new() { firstStar, secondStar, thirdStar, fourthStar, fifthStar };

		List<Image> filledStars = new();

		// Rating 3 fills the first three stars and unfills the last two; values outside 1 to 5,
		// such as 0, fill none.
		switch(SelectedRating)
		{
			case 1:
				filledStars.AddRange(new Image[] { firstStar });
				break;
			case 2:
                filledStars.AddRange(new Image[] { firstStar, secondStar });
                break;
			case 3:
                filledStars.AddRange(new Image[] { firstStar, secondStar, thirdStar });
                break;
			case 4:
                filledStars.AddRange(new Image[] { firstStar, secondStar, thirdStar, fourthStar });
                break;
			case 5:
                filledStars.AddRange(new Image[] { firstStar, secondStar, thirdStar, fourthStar, fifthStar });
                break;
			default:
				filledStars.AddRange(Array.Empty<Image>());
                break;
		}

		foreach(Image star in stars)
			star.Source = filledStars.Contains(star) ? "star_filled.png" : "star_unfilled.png";
	}

    private static void OnSelectedRatingPropertyChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		if(bindable is Rate rate)
			rate.AdjustStars();
    }

    void firstStarTapGestureRcgnzr_Tapped(object sender, TappedEventArgs e)
	{
		// Set first so handlers see the new rating with the stars already redrawn.
		SelectedRating = 1;
		RatingSelectedByUser?.Invoke(SelectedRating);
	}

	void secondStarTapGestureRcgnzr_Tapped(object sender, TappedEventArgs e)
	{
		SelectedRating = 2;
        RatingSelectedByUser?.Invoke(SelectedRating);
    }

	void thirdStarTapGestureRcgnzr_Tapped(object sender, TappedEventArgs e)
	{
		SelectedRating = 3;
        RatingSelectedByUser?.Invoke(SelectedRating);
    }

	void fourthStarTapGestureRcgnzr_Tapped(object sender, TappedEventArgs e)
	{
		SelectedRating = 4;
        RatingSelectedByUser?.Invoke(SelectedRating);
    }

    void fifthStarTapGestureRcgnzr_Tapped(object sender, TappedEventArgs e)
    {
        SelectedRating = 5;
        RatingSelectedByUser?.Invoke(SelectedRating);
    }
}
