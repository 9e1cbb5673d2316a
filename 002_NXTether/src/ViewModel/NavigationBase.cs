/*
 * Base for mouse drag navigation over the live image. The four mouse commands route to private
 * callbacks that track CurrentPosition, add to NetMovement and then call the abstract hooks that
 * subclasses implement. A drag starts on mouse down, builds up on moves while the left button is
 * held, and ends on mouse up or when the pointer comes within 2 units of the image edge. Translate
 * exposes the movement only once it passes the subclass's MinimumMovement.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NXTether.ViewModel.Commands;

namespace NXTether.ViewModel
{
	public abstract class NavigationBase : INotifyPropertyChanged
	{
		private Vector _netMovement;
		public NavigationBase( LvViewModel lvViewModel )
		{
			LvViewModel = lvViewModel ?? throw new ArgumentNullException( "NavigationBase" );
			// Read once here, so it holds whatever CameraDataManager the view model had at
			// construction.
			CameraDataManager = lvViewModel.CameraDataManager;
			MouseDownCommand = new MouseCommand( this.MouseDownCallback );
			MouseUpCommand = new MouseCommand( this.MouseUpCallback );
			MouseLeaveCommand = new MouseCommand( this.MouseLeaveCallback );
			MouseMoveCommand = new MouseCommand( this.MouseMoveCallback );
		}
		protected abstract void OnMouseLeave();
		protected abstract void OnMouseUp( Image image, Point position );
		protected abstract void OnMouseDown( Image image, Point position );
		protected abstract void OnMouseMove( Image image, Point position );

		public LvViewModel LvViewModel
		{
			get;
		}
		public CameraDataManager CameraDataManager
		{
			get;
		}
		public MouseCommand MouseDownCommand
		{
			get;
		}
		public MouseCommand MouseUpCommand
		{
			get;
		}
		public MouseCommand MouseMoveCommand
		{
			get;
		}
		public MouseCommand MouseLeaveCommand
		{
			get;
		}
		public virtual Point? CurrentPosition
		{
			get;
			protected set;
		}
		public virtual Vector NetMovement
		{
			get => _netMovement;
			protected set
			{
				if (value == _netMovement)
				{
					return;
				}
				_netMovement = value;
				// Only the derived properties are notified; NetMovement itself raises no
				// notification.
				this.OnPropertyChanged( nameof( Translate ) );
				this.OnPropertyChanged( nameof( ShowAsDragged ) );
			}
		}
		public abstract bool IsNavigationEnabled
		{
			get;
		}
		public Vector Translate
		{
			get
			{
				// Stays zero below the threshold, so small jitter does not shift the view.
				if (!ShowAsDragged)
				{
					return default;
				}
				return this.NetMovement;
			}
		}
		public bool ShowAsDragged => NetMovement.Length > MinimumMovement;

		protected abstract double MinimumMovement { get; }

		private void MouseMoveCallback( Image image )
		{
			if (IsNavigationEnabled && Mouse.LeftButton == MouseButtonState.Pressed)
			{
				// A move without a preceding mouse down is ignored.
				if (this.CurrentPosition.HasValue)
				{
					var position = Mouse.GetPosition( image );
					// Coming within 2 units of an edge counts as leaving: the drag is cancelled
					// and its movement is discarded.
					if (position.X <= 2 ||
						position.Y <= 2 ||
						position.X >= image.ActualWidth - 2 ||
						position.Y >= image.ActualHeight - 2)
					{
						this.CurrentPosition = null;
						this.NetMovement = default;
						this.OnMouseLeave();
						return;

					}
					// Moving from (10, 10) to (15, 12) adds (5, 2).
					this.NetMovement += position - this.CurrentPosition.Value;
					this.CurrentPosition = position;
					this.OnMouseMove( image, position );
				}
			}
		}

		private void MouseLeaveCallback( Image image )
		{
			if (IsNavigationEnabled)
			{
				var position = Mouse.GetPosition( image );
				// A leave event cancels the drag only when the pointer is near an edge.
				if (position.X <= 2 ||
					position.Y <= 2 ||
					position.X >= image.ActualWidth - 2 ||
					position.Y >= image.ActualHeight - 2)
				{
					this.CurrentPosition = null;
					this.NetMovement = default;
					this.OnMouseLeave();

				}
			}
		}

		private void MouseUpCallback( Image image )
		{
			if (IsNavigationEnabled)
			{
				if (this.CurrentPosition.HasValue)
				{
					// The hook receives the last tracked position, and state is reset only
					// afterwards, so the hook can still read NetMovement.
					this.OnMouseUp( image, this.CurrentPosition.Value );
					this.CurrentPosition = null;
					this.NetMovement = default;
				}
			}
		}
		private void MouseDownCallback( Image image )
		{
			if (IsNavigationEnabled)
			{
				// NetMovement is not reset here; it relies on the resets on mouse up and on leave.
				this.CurrentPosition = Mouse.GetPosition( image );
				this.OnMouseDown( image, this.CurrentPosition.Value );
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged( [CallerMemberName] string propertyName = null )
		{
			this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
		}

	}
}
