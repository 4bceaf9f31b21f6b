// Scripts of the designer page; the configured reporting engine brings its own.
