// Scripts of the viewer page; the configured reporting engine brings its own.
